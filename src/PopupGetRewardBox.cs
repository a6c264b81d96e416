/*
 * Turns one reward box's contents into a queue of hidden icons and shows them to the player one at
 * a time. CreateBoxReward builds one PropertyReward prefab for each positive currency amount
 * (gold, soul stone, diamond, treasure), then one UnitIcon prefab per card in the normal, unique
 * and artifact lists, in that order. Each icon is parented under RewardBoxItemsObj, deactivated
 * and appended to GetRewardBoxObjList. ShowGetRewardBox activates the entry at RewardIDX, and
 * ClickOk hides it and steps forward until the queue runs out, then tears everything down.
 * CreateBoxReward must run before ShowGetRewardBox, because on an empty list index 0 is out of
 * range.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupGetRewardBox : MonoBehaviour 
{
	/// <summary>
	/// Position in GetRewardBoxObjList of the icon now on screen; ClickOk advances it and puts it
	/// back to 0 after the last icon.
	/// </summary>
	public int RewardIDX;
	/// <summary>
	/// Set to the number of icons built; ClickOk compares against the list's Count directly.
	/// </summary>
	public int RewardMaxCnt;
	/// <summary>
	/// Container for every created icon; ClickOk destroys all of its children, so anything else
	/// placed under it is destroyed too.
	/// </summary>
	public GameObject RewardBoxItemsObj;
	public List<GameObject> GetRewardBoxObjList = new List<GameObject>();
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	
	/// <summary>
	/// Calling this again before the queue is finished appends to the existing list rather than
	/// replacing it. Each rank list is read with the same index as its code list, so it needs at
	/// least as many entries.
	/// </summary>
	public void CreateBoxReward(GetRewardBoxData data)
	{
		// Goods
		if (data.GetGold > 0)
		{
			// A zero amount creates no icon, so a box holding only gold yields exactly one
			// PropertyReward.
			GameObject obj = Instantiate(	Resources.Load("UI/PropertyReward")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			obj.transform.localPosition = new Vector3(0.0f, 40, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			PropertyReward prop = obj.GetComponent<PropertyReward>();
			prop.SpriteRewardType.spriteName = "ui_icon_gold";
			prop.LabelReward.text = data.GetGold.ToString();
			
			// Kept hidden until its turn comes in ShowGetRewardBox.
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
		}
		
		if (data.GetSoulStone > 0)
		{
			GameObject obj = Instantiate(	Resources.Load("UI/PropertyReward")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			obj.transform.localPosition = new Vector3(0.0f, 40, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			PropertyReward prop = obj.GetComponent<PropertyReward>();
			prop.SpriteRewardType.spriteName = "ui_icon_soulstone";
			prop.LabelReward.text = data.GetSoulStone.ToString();
			
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
		}
		
		if (data.GetDiamond > 0)
		{
			GameObject obj = Instantiate(	Resources.Load("UI/PropertyReward")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			obj.transform.localPosition = new Vector3(0.0f, 40, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			PropertyReward prop = obj.GetComponent<PropertyReward>();
			prop.SpriteRewardType.spriteName = "ui_icon_diamond";
			prop.LabelReward.text = data.GetDiamond.ToString();
			
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
		}
		
		if (data.GetTreasure > 0)
		{
			GameObject obj = Instantiate(	Resources.Load("UI/PropertyReward")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			obj.transform.localPosition = new Vector3(0.0f, 40, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			PropertyReward prop = obj.GetComponent<PropertyReward>();
			prop.SpriteRewardType.spriteName = "ui_icon_treasure";
			prop.LabelReward.text = data.GetTreasure.ToString();
			
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
		}
		
		//##################################################
		//##
		//## @Memo :	노말카드 보상 Icon 추가
		//##
		for (int i = 0; i < data.NormalCardCodeList.Count; ++i)
		{
			GameObject obj = Instantiate(	Resources.Load("UI/UnitIcon")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			obj.transform.localPosition = new Vector3(-70.0f, 93, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// The collider is turned off so a reward card does not catch clicks the way a normal
			// unit icon would.
			obj.GetComponent<BoxCollider>().enabled = false;
			
			yUnitIcon data_Icon = obj.GetComponent<yUnitIcon>();
			
			// The monster record supplies the sprite base name and the cost shown on the card.
			MonsterData item_MonsterData = jAssetBundleMng.MngMonsterData.Get(data.NormalCardCodeList[i]);
			data_Icon.MyIcon.spriteName = item_MonsterData.MonsterImgName+"_icon";

			data_Icon.MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)data.NormalCardCodeList[i]);
			data_Icon.MyCostLabel.text = item_MonsterData.Cost.ToString();
			data_Icon.MyRankSprite.spriteName = COMMON.RankImgName(data.NormalCardRankList[i]);
			// String concatenation gives "LV1", so every reward card is shown at level 1.
			data_Icon.MyLevelLabel.text = "LV" + 1;
			
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
			
		}	// for (int i = 0; i < data.NormalCardCodeList.Count; ++i)
		
		
		//##################################################
		//##
		//## @Memo :	유니크카드 보상 Icon 추가
		//##
		for (int i = 0; i < data.UniqueCardCodeList.Count; ++i)
		{
			GameObject obj = Instantiate(	Resources.Load("UI/UnitIcon")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			obj.transform.localPosition = new Vector3(-70.0f, 93, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.GetComponent<BoxCollider>().enabled = false;
			
			yUnitIcon data_Icon = obj.GetComponent<yUnitIcon>();
			
			MonsterData item_MonsterData = jAssetBundleMng.MngMonsterData.Get(data.UniqueCardCodeList[i]);
			data_Icon.MyIcon.spriteName = item_MonsterData.MonsterImgName+"_icon";

			data_Icon.MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)data.UniqueCardCodeList[i]);
			data_Icon.MyCostLabel.text = item_MonsterData.Cost.ToString();
			data_Icon.MyRankSprite.spriteName = COMMON.RankImgName(data.UniqueCardRankList[i]);
			data_Icon.MyLevelLabel.text = "LV" + 1;
			
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
			
		}	// for (int i = 0; i < data.UniqueCardCodeList.Count; ++i)
		
		
		//##################################################
		//##
		//## @Memo :	아티팩트카드 보상 Icon 추가
		//##
		for (int i = 0; i < data.ArtifactCardCodeList.Count; ++i)
		{
			GameObject obj = Instantiate(	Resources.Load("UI/UnitIcon")	) as GameObject;
			obj.transform.parent = RewardBoxItemsObj.transform;
			// Artifact cards sit at y 103 instead of the 93 used for normal and unique cards.
			obj.transform.localPosition = new Vector3(-70.0f, 103, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.GetComponent<BoxCollider>().enabled = false;
			
			yUnitIcon data_Icon = obj.GetComponent<yUnitIcon>();
			
			MonsterData item_MonsterData = jAssetBundleMng.MngMonsterData.Get(data.ArtifactCardCodeList[i]);
			data_Icon.MyIcon.spriteName = item_MonsterData.MonsterImgName+"_icon";

			data_Icon.MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)data.ArtifactCardCodeList[i]);
			data_Icon.MyCostLabel.text = item_MonsterData.Cost.ToString();
			data_Icon.MyRankSprite.spriteName = COMMON.RankImgName(data.ArtifactCardRankList[i]);
			data_Icon.MyLevelLabel.text = "LV" + 1;
			
			obj.SetActive(false);
			GetRewardBoxObjList.Add(obj);
			
		}	// for (int i = 0; i < data.ArtifactCardCodeList.Count; ++i)
		
		//##################################################
		//##
		//## @Memo :	보상박스 최대갯수 List의 Count로 Set
		//##
		RewardMaxCnt = GetRewardBoxObjList.Count;
		
	}	// public void CreateBoxReward(GetRewardBoxData data)
	
	/// <summary>
	/// Throws if RewardIDX is not inside the list, for example when no reward was created.
	/// </summary>
	public void ShowGetRewardBox()
	{
		GetRewardBoxObjList[RewardIDX].SetActive(true);
	}
	
	public void ClickOk()
	{
		//##################################################
		//##
		//## @Memo :	현재보이는 보상Icon 아이템을 Deactive시킨다음에
		//##			Index번호 증가시킨다
		//##			그다음 Index번호 보다 List의 Count가 크면 다음 보상Icon 아이템 보이게 하고
		//##			Index번호가 , List의 Count를 초과하면 다끝난거니 해당 팝업 비활성화 시킨다
		//##			또한 생성된 보상Icon 아이템들을 Destroy시킨다
		//##
		GetRewardBoxObjList[RewardIDX].SetActive(false);
		
		// Example with three icons: clicks at index 0 and 1 show the next icon, and the click at
		// index 2 gives 3, which is not below Count 3, so the popup closes.
		RewardIDX = RewardIDX+1;

		if (RewardIDX < GetRewardBoxObjList.Count)
		{
			ShowGetRewardBox();
		}
		else
		{		
			//##################################################
			//##
			//## @Memo :	생성된 아이템들 destroy 시키고 팝업은 비활성화 시킨다
			//##
			GetRewardBoxObjList.Clear();

			// The list was already cleared above, so the icons are reached through the container's
			// children; Unity's Destroy takes effect at the end of the frame, which keeps this
			// loop over the children valid.
			foreach(Transform forT in RewardBoxItemsObj.transform)
			{
				Destroy(forT.gameObject);
			}
			
			// RewardIDX goes back to 0 so the next box shown in this popup starts from its first reward.
			RewardIDX = 0;
			// Hiding the popup ends the sequence, and the next box must be built with
			// CreateBoxReward again.
			this.gameObject.SetActive(false);
			
		}
		
	}	// public void ClickOk()
	
}	// public class PopupGetRewardBox : MonoBehaviour 
