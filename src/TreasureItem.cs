/*
 * Handles one treasure's upgrade button. A click is ignored in the SERVERTIME server state.
 * Otherwise it checks the level cap and the treasure points and deducts the price. It then raises
 * the level stored on the user, refreshes the row's labels, plays a one-second upgrade effect and
 * saves the user record through the DynamoDB wrapper. TreasureSettingMenu fills the fields when it
 * creates the row, and Start fetches the user and the database wrapper from DB.Instance, which
 * ClickBuyBtn depends on.
 */
using UnityEngine;

public class TreasureItem : MonoBehaviour 
{
	public UILabel LabelTreasureDesc;
	public UILabel LabelBtnTreasure;
	
	public UserInfo User;
	public AWSDynamoDB Awsddb;
	
	public UILabel LabelTreasurePoint;
	public UILabel LabelUpValue;
	public UILabel LabelTreasureLevel;
	public UILabel LabelTreasureName;
	public UILabel LabelTreasureAmount;
	
	public int TreasureCode;
	public int TreasureAbilityCode;
	public int TreasureLv;
	
	public TreasureData ItemTreasureData;

	public GameObject BtnBuyObj;
	public UISprite SpriteItem;

	public GameObject TreasureUpgradeEff;
	/// <summary>
	/// Number of pending DeleteTreasureUpEffect calls whose effect was already replaced by a newer
	/// click; each such call only decrements it.
	/// </summary>
	public int DeleteUpEffCnt = 0;
	
	public UISprite SpriteIcon;
	
	// Use this for initialization
	void Start () 
	{
		User = DB.Instance.USER;
		Awsddb = DB.Instance.AWSDDB;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ClickBuyBtn()
	{
		if(User.ServerState == UserInfo.SERVERSTATE.SERVERTIME)
			return;
		
		Debug.Log(">>> TreauserLv : " + User.GetUserTreasureLv(TreasureCode));
		
		
		
		int MaxLevel = 0;
		
		string FormatNumber = string.Empty;
		
		// MaxLevel -1 means uncapped. A name missing from this switch keeps MaxLevel 0, so the
		// check below shows the max-level notice for it. The same table is in
		// TreasureSettingMenu.CreateTreasure, and the two must match.
		switch(ItemTreasureData.TreasureName)
		{
		case "KingsCrown":
			MaxLevel = -1;
			FormatNumber = "+ 2%";
			break;
		case "KingsBlade":
			MaxLevel = -1;
			FormatNumber = "+ 2%";
			break;
		case "GodsArrow":
			MaxLevel = -1;
			FormatNumber = "+ 2%";
			break;
		case "HolyStaff":
			MaxLevel = -1;
			FormatNumber = "+ 2%";
			break;
		case "RingOfSun":
			MaxLevel = 10;
			FormatNumber = "+ 2";
			break;
		case "HammerOfThunder":
			MaxLevel = 100;
			FormatNumber = "+ 0.3%";
			break;
		case "LoveOfWidowSpider":
			MaxLevel = 100;
			FormatNumber = "+ 0.3%";
			break;
		case "FrozenHeart":
			MaxLevel = 100;
			FormatNumber = "+ 0.3%";
			break;
		}
		
		
		if(MaxLevel != -1 && User.GetUserTreasureLv(TreasureCode) >= MaxLevel)
		{
			Debug.Log (">>> Treasure Max Level !!!");
			// Popup text comes from Localization in the user's language; GameObject.Find needs an
			// active object named InventorySetting in the scene.
			GameObject NoticePopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject ;
			
			PopupCommonNotice ThePopup = NoticePopup.GetComponent<PopupCommonNotice>();
			
			ThePopup.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage] ;
			ThePopup.LabelDescript.text = Localization.dictionary["MaxLevel"][User.UserLenguage] ;
			NoticePopup.transform.parent = GameObject.Find("InventorySetting").transform;
			NoticePopup.transform.localScale = Vector3.one;
			NoticePopup.transform.localPosition = new Vector3(0,0,-300);
				
			return ; 
		}
		else if(User.UserHaveProperty.UserTreasurePoint <  jAssetBundleMng.MngTreasureAbilityData.GetTreasurePrice(ItemTreasureData.TreasureName))
		{
			Debug.Log (">>> Less TreasurePoint !!!");
			
			GameObject NoticePopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject ;
			
			PopupCommonNotice ThePopup = NoticePopup.GetComponent<PopupCommonNotice>();
			
			ThePopup.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage] ;
			ThePopup.LabelDescript.text = Localization.dictionary["NotEnoughTreasures"][User.UserLenguage] ;
			NoticePopup.transform.parent = GameObject.Find("InventorySetting").transform;
			NoticePopup.transform.localScale = Vector3.one;
			NoticePopup.transform.localPosition = new Vector3(0,0,-300);
				
			return ; 
		}
		
		Debug.Log(">>> TreauserAbilityCode : " + TreasureAbilityCode);
		
		// The price is looked up again after the check. The point label is the one
		// TreasureSettingMenu gives every row, so all rows see the new total.
		User.UserHaveProperty.UserTreasurePoint -= jAssetBundleMng.MngTreasureAbilityData.GetTreasurePrice(ItemTreasureData.TreasureName);
		LabelTreasurePoint.text = User.UserHaveProperty.UserTreasurePoint.ToString();
		
		TreasureAbilityCode ++;
		// The level has not been raised yet, so MaxLevel - 1 catches the purchase that reaches the
		// cap: a RingOfSun at 9 of 10 hides the button and next-step text here and becomes 10
		// below.
		if(MaxLevel != -1 && User.GetUserTreasureLv(TreasureCode) >= MaxLevel - 1)
		{
			LabelUpValue.enabled = false;
			LabelBtnTreasure.enabled = false;
            SpriteItem.spriteName = "ui_bar_treasure02";
			BtnBuyObj.SetActive(false);
		}
		else
		{
			LabelUpValue.text = FormatNumber;
		}
		
		
		// Codes 2000001 to 2000008 match the rows TreasureSettingMenu creates, and each raises its
		// own level field on the user.
		switch(TreasureCode)
		{
		case 2000001: 
			User.UserHaveTreasure.KingsCrownLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.KingsCrownLv.ToString()  ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "KingsCrown desc";
			break;
		case 2000002: 
			User.UserHaveTreasure.KingsBladeLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.KingsBladeLv.ToString()  ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "KingsBlade desc";
			break;
		case 2000003: 
			User.UserHaveTreasure.GodsArrowLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.GodsArrowLv.ToString()  ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "GodsArrow desc";
			break;
		case 2000004: 
			User.UserHaveTreasure.HolyStaffLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.HolyStaffLv.ToString()  ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "HolyStaff desc";
			break;
		case 2000005: 
			User.UserHaveTreasure.RingOfSunLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.RingOfSunLv.ToString()  ;
			// The ring sets the deck cost to a base of 40 plus its effect and copies it into the
			// scene's yWaveSettingMenu, which must exist for this line to run.
			User.UserDatas.PossibleCost = 40 + (int)jAssetBundleMng.MngTreasureAbilityData.GetTreasureEffect(ItemTreasureData.TreasureName);
			
			yWaveSettingMenu TheMenu =  GameObject.FindObjectOfType<yWaveSettingMenu>();
			TheMenu.TotalCost = User.UserDatas.PossibleCost;

            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "RingOfSun desc";
			break;
		case 2000006: 
			User.UserHaveTreasure.HammerOfThunder ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.HammerOfThunder.ToString() ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "HammerOfThunder desc";
			break;
		case 2000007: 
			User.UserHaveTreasure.LoveOfWidowSpiderLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.LoveOfWidowSpiderLv.ToString()  ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "LoveOfWidowSpider desc";
			break;
		case 2000008: 
			User.UserHaveTreasure.FrozenHeartLv ++;
			LabelTreasureLevel.text = "LV. " + User.UserHaveTreasure.FrozenHeartLv.ToString()  ;
            LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "FrozenHeart desc";
			break;
		}
		
		LabelTreasureAmount.text = jAssetBundleMng.MngTreasureAbilityData.GetTreasureEffect(ItemTreasureData.TreasureName).ToString("N2");
		
		// The price label is refreshed below level 100, and at any level for a treasure with no cap.
		if(MaxLevel == -1 || User.GetUserTreasureLv(TreasureCode) < 100 )
		{
			LabelBtnTreasure.text =  jAssetBundleMng.MngTreasureAbilityData.GetTreasurePrice(ItemTreasureData.TreasureName).ToString();
		}
		
		
		// A still-visible effect from an earlier click is destroyed at once and counted, so its
		// scheduled delete skips instead of removing the new effect.
		if(TreasureUpgradeEff != null)
		{
			
			DeleteUpEffCnt ++;	
			DestroyImmediate(TreasureUpgradeEff);
		}
		
		TreasureUpgradeEff = Instantiate(Resources.Load("UI/TreasureUpEffect")) as GameObject;
		TreasureUpgradeEff.transform.parent = this.gameObject.transform;
		TreasureUpgradeEff.transform.localScale = Vector3.one;
		TreasureUpgradeEff.transform.localPosition = new Vector3(0,0,-80);
		Invoke("DeleteTreasureUpEffect",1.0f);
		
		// The save comes after all local changes, so the stored user record carries the new level
		// and points.
		Awsddb.DdbSaveUserInfo(Awsddb.DDbDefaultSuccess, Awsddb.DDbDefaultFail,false);
	}
	
	public void DeleteTreasureUpEffect()
	{
		// Example with two clicks 0.5 s apart: the second click destroys effect A and sets the
		// count to 1. The call at 1.0 s drops it to 0 and leaves effect B, and the call at 1.5 s
		// destroys B.
		if(DeleteUpEffCnt > 0)
		{
			DeleteUpEffCnt--;
			
		}
		else
		{
			DestroyImmediate(TreasureUpgradeEff);
		}
		
		
	}
}
