/*
 * Builds the treasure upgrade list. Start shows the user's treasure points and then creates eight
 * TreasureItem rows from a prefab under the grid, one per code from 2000001 to 2000008. Each row
 * gets its data, the user's current level, the shared point label, localization keys and an icon.
 * It also gets either its price and next-step text or the maxed-out look. The grid is repositioned
 * once after all rows exist, and TreasureItem.ClickBuyBtn later updates the same labels in place.
 */
using UnityEngine;

public class TreasureSettingMenu : MonoBehaviour 
{
	public GameObject TreasureGridObj;
	public UserInfo User;
	/// <summary>
	/// Passed to every row, so a purchase in any row updates this one label.
	/// </summary>
	public UILabel LabelTreasurePoint;
	
	
	
	
	// Use this for initialization
	void Start () 
	{
		User = DB.Instance.USER;
		LabelTreasurePoint.text = User.UserHaveProperty.UserTreasurePoint.ToString();
		CreateTreasure();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void CreateTreasure()
	{
		// The row count and code range are fixed at eight; codes outside it have no case in the
		// switches below or in TreasureItem.
		for(int i = 0; i < 8; i ++)
		{
			GameObject InvenObj = Instantiate(Resources.Load("UI/TreasureItem")) as GameObject ;			
			InvenObj.transform.parent = TreasureGridObj.transform;
			InvenObj.transform.localScale = Vector3.one;
			
			TreasureItem TheItem = InvenObj.GetComponent<TreasureItem>();
			
			TheItem.TreasureCode = 2000001 + i;
			
			TreasureData TheData = jAssetBundleMng.MngTreasureData.Get(TheItem.TreasureCode);
			
			TheItem.ItemTreasureData = TheData;
			
			TheItem.TreasureLv = User.GetUserTreasureLv(TheItem.TreasureCode);
			
			TheItem.LabelTreasurePoint = LabelTreasurePoint;
			
			float TreasureAmount = 0;
			
			// A treasure not yet bought shows 0.00 instead of its looked-up effect.
			if(TheItem.TreasureLv != 0)
			{
				TreasureAmount = jAssetBundleMng.MngTreasureAbilityData.GetTreasureEffect(TheData.TreasureName);
			}
			
			// The ability code is the base code offset by the level, e.g. base plus 3 at level 3;
			// TreasureItem.ClickBuyBtn adds one per purchase to keep that offset.
			TheItem.TreasureAbilityCode = TheData.AbilityCode + TheItem.TreasureLv;
			
			switch(TheItem.TreasureCode)
			{
			
			case 2000001: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "KingsCrown";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Con";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "KingsCrown desc";
				break;
			case 2000002: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "KingsBlade";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Melee";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "KingsBlade desc";
				break;
			case 2000003: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "GodsArrow";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Range";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "GodsArrow desc";
				break;
			case 2000004: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "HolyStaff";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Magic";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "HolyStaff desc";
				break;
			case 2000005: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "RingOfSun";
                
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Deck";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "RingOfSun desc";
				break;
			case 2000006: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "HammerOfThunder";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Melee";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "HammerOfThunder desc";
				break;
			case 2000007: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "LoveOfWidowSpider";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Range";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "LoveOfWidowSpider desc";
				break;
			case 2000008: 
                
                TheItem.LabelTreasureName.gameObject.GetComponent<UILocalize>().key = "FrozenHeart";
                
				TheItem.SpriteIcon.spriteName = "ui_icon01_Magic";
                TheItem.LabelTreasureDesc.gameObject.GetComponent<UILocalize>().key = "FrozenHeart desc";
				break;
			}
			
			
			TheItem.LabelTreasureLevel.text = "LV. " + TheItem.TreasureLv .ToString() ;
			TheItem.LabelTreasureAmount.text = TreasureAmount.ToString("N2");
			
			
			
				// Same cap and next-step table as TreasureItem.ClickBuyBtn, where -1 means
				// uncapped; a change here has to be made there too.
				int MaxLevel = 0;
				
				string FormatNumber = string.Empty;
				
			switch(TheData.TreasureName)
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
			
			// Nothing is bought here, so the stored level is compared with the cap directly: a
			// RingOfSun at 10 or another capped treasure at 100 gets the maxed look with no buy
			// button.
			if(MaxLevel != -1 && TheItem.TreasureLv >= MaxLevel)
			{
				TheItem.LabelUpValue.enabled = false;
				TheItem.LabelBtnTreasure.enabled = false;
                TheItem.SpriteItem.spriteName = "ui_bar_treasure02";
				TheItem.BtnBuyObj.SetActive(false);
			}
			else
			{				
				TheItem.LabelUpValue.text = FormatNumber;
            	TheItem.LabelBtnTreasure.text =  jAssetBundleMng.MngTreasureAbilityData.GetTreasurePrice(TheData.TreasureName).ToString();
			}
		}
		// Reposition runs once after all eight rows are parented, so UIGrid lays them out
		// together.
		TreasureGridObj.GetComponent<UIGrid>().Reposition();
	}
}
