/*
 * Sells random rewards for diamonds. A purchase checks the balance, takes the cost, and grants a
 * random unit, gold, treasure points or soulstones. It then refreshes the wave menu labels and
 * saves the user through the database wrapper. GetShopRandom stores the purchase type, the granted
 * unit and the amount in fields. GetShopRandomCompletePopup reads those fields later, from the
 * save's success callback, to build the result popup. Start must run before a purchase because it
 * fills User and Awsddb, and WaveMenu must already be assigned, since nothing here sets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRandomGoods : MonoBehaviour {	
	//유저정보
	public UserInfo User;
	public AWSDynamoDB		Awsddb;
	public yWaveSettingMenu WaveMenu;
	
	//랜덤용 변수
	public string					CurrrentRandomItemType = string.Empty;
	/// <summary>
	/// Unit granted by the latest hero purchase, read by the completion popup for its name, cost,
	/// rank and icon.
	/// </summary>
	public HaveMonster				CurrentHaveMonster	   = new HaveMonster();
	/// <summary>
	/// Amount of the latest currency reward as text. The completion popup puts it into its message.
	/// </summary>
	public string					CurrentAmount		   = string.Empty;	
	
//----------------------------------------------------------------	
	void	Start () 
	{
		// Replaces any values assigned in the inspector with the shared instances from DB.
		User				= DB.Instance.USER;
		Awsddb				= DB.Instance.AWSDDB;		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Only four type strings are handled. Any other string leaves bCanBuy false, so it shows the
	/// not-enough-diamonds notice and changes nothing.
	/// </summary>
	public void GetShopRandom(string randomItemType)
	{
		CurrrentRandomItemType = randomItemType;
		
		bool bCanBuy = false;

		switch (randomItemType) 
		{
			case "RandomHero":
				//다이아몬드 3000개 
				if(User.UserHaveProperty.UserDiamond < 3000)
				{
					bCanBuy = false;
				}
				else
				{
					bCanBuy = true;
				
					//랜덤 등급
					int iSelectRank		=UnityEngine.Random.Range(1,4);				
					string strSelectGrade = "S";
				    switch (iSelectRank)
					{
						case 1: strSelectGrade = "S"; break;
						case 2: strSelectGrade = "SS"; break;
						case 3: strSelectGrade = "SSS"; break;
					}					
					
					//워드 고유 확률.
					string strSelectCharacter = "Normal";
					int iSelectCharPercent = 50;
				
					// These are two independent 50% rolls. That gives Artifact 25% (0.5 × 0.5),
					// Unique 25% and Normal 50%.
					if(yGameUtil.Instance.ProbCalculator(iSelectCharPercent,100)  == true)
					{
						if(yGameUtil.Instance.ProbCalculator(iSelectCharPercent,100)  == true)
						{
							//밸런스 팩 고유 유닛 확률
							strSelectCharacter = "Artifact";
						}
						else
						{
							//일반 고유 유닛 확률
							strSelectCharacter = "Unique";
						}
					}
					else
					{
						//일반
						strSelectCharacter = "Normal";
					}
				
					//증정 유닛 선정
					int iSelectMonsterID = jAssetBundleMng.MngMonsterData.GetRandomMonsterCode(strSelectCharacter);				
				
					//유저 유닛 리스트에 넣기
					User.UserDatas.MonsterUniqueCnt++;
					
					// The counter is incremented first, so the identifier built from GoogleID and
					// the counter uses a value no earlier purchase used.
					HaveMonster ExchangeHaveMonsterData = COMMON.UnitCodeToMonsterdata((UNITCODE)iSelectMonsterID,strSelectGrade,User.UserDatas.GoogleID+User.UserDatas.MonsterUniqueCnt);
					
					CurrentHaveMonster = ExchangeHaveMonsterData;
					
					User.UserHaveMonsterList.MonsterList.Add(ExchangeHaveMonsterData);
					
					//몬스터 도감
					User.GettedMonsterListAdd(ExchangeHaveMonsterData.MonsterCode);
					
					//유닛 부대창에 넣기
					WaveMenu.AddRestUnits(ExchangeHaveMonsterData);
					
					//다이아몬드 차감
					User.UserHaveProperty.UserDiamond	-=3000;
					WaveMenu.LabelDiamond.text			=User.UserHaveProperty.UserDiamond.ToString();
				}
			break;
			
			case "RandomGold":
				//다이아몬드 1500개 
				if(User.UserHaveProperty.UserDiamond < 1500)
				{
					bCanBuy = false;
				}
				else
				{
					bCanBuy = true;
					
					//다이아몬드 차감
					User.UserHaveProperty.UserDiamond	-=1500;
					
					//골드 지급
					int iRandomResultValue = UnityEngine.Random.Range(100000,500001);
					User.UserHaveProperty.UserGold += iRandomResultValue;
					
					CurrentAmount = iRandomResultValue.ToString();
					
					WaveMenu.LabelDiamond.text			=User.UserHaveProperty.UserDiamond.ToString();
					WaveMenu.LabelGold.text				=User.UserHaveProperty.UserGold.ToString();
				}
			break;
			
			case "RandomTreasure":
				//다이아몬드 1000개 
				if(User.UserHaveProperty.UserDiamond < 1000)
				{
					bCanBuy = false;
				}
				else
				{
					bCanBuy = true;
					
					//다이아몬드 차감
					User.UserHaveProperty.UserDiamond	-=1000;
					
					//보물 포인트 지급
					int iRandomResultValue = UnityEngine.Random.Range(1000,10001);
					User.UserHaveProperty.UserTreasurePoint += iRandomResultValue;
					
					CurrentAmount = iRandomResultValue.ToString();
					
					WaveMenu.LabelDiamond.text			=User.UserHaveProperty.UserDiamond.ToString();
				}
			break;
			
			case "RandomSoulstone":
				//다이아몬드 500개 
				if(User.UserHaveProperty.UserDiamond < 500)
				{
					bCanBuy = false;
				}
				else
				{
					bCanBuy = true;
					
					//다이아몬드 차감
					User.UserHaveProperty.UserDiamond	-=500;
					
					//소울스톤 지급
					int iRandomResultValue = UnityEngine.Random.Range(100000,1000001);
					User.UserHaveProperty.UserSoulStone += iRandomResultValue;
					
					CurrentAmount = iRandomResultValue.ToString();
					
					WaveMenu.LabelDiamond.text			=User.UserHaveProperty.UserDiamond.ToString();
					WaveMenu.LabelSoulStone.text		=User.UserHaveProperty.UserSoulStone.ToString();
				}
			break;
		}
		
		
		// All local balance changes are already applied at this point. The result popup appears
		// only from the save's success callback, and a failed save goes to DDbDefaultFail instead.
		if(bCanBuy == true)
		{
			//DB에 유저 정보 저장
			Awsddb.DdbSaveUserInfo( () => GetShopRandomCompletePopup() , () => Awsddb.DDbDefaultFail() );
		}
		else
		{
			//다이아몬드 부족할때.
			GameObject tempObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
			PopupCommonNotice popupCommonNotice = tempObj.GetComponent<PopupCommonNotice> ();

			popupCommonNotice.LabelName.text		=Localization.dictionary["NOTICE"][User.UserLenguage];	
			popupCommonNotice.LabelDescript.text	=Localization.dictionary["NotDiamonds"][User.UserLenguage];
			
			//팝업 띄우기
			tempObj.transform.parent		= GameObject.Find("Shop").transform;
			tempObj.transform.localScale	= Vector3.one;
			tempObj.transform.localPosition	= new Vector3(0f, 0f, -300f);
		}

    }
	
	/// <summary>
	/// Runs after a successful save. It relies on the fields set by the preceding GetShopRandom
	/// call.
	/// </summary>
	public void GetShopRandomCompletePopup()
	{
		User.ChangeServerState(2);
		
		if(CurrrentRandomItemType == "RandomHero")
		{
			GameObject tempObj							= Instantiate(Resources.Load("UI/PopupGetRandomUnit")) as GameObject;			
			PopupGetRandomUnit popupGetRandomUnit	= tempObj.GetComponent<PopupGetRandomUnit> ();
			
			tempObj.transform.parent							=	GameObject.Find("Shop").transform;
			tempObj.transform.localScale						=	Vector3.one;
			tempObj.transform.localPosition						=	new Vector3(0f, 0f, -300f);
			
			//해당 멘스터 정보에 대한 디비 데이터.
			MonsterData HaveMosterDBdata = jAssetBundleMng.MngMonsterData.Get(CurrentHaveMonster.MonsterCode);
			
			popupGetRandomUnit.RandomHero.LabelName.text	= HaveMosterDBdata.MonsterName;
			// The level text is always "LV1", because the literal 1 is converted to text.
			popupGetRandomUnit.RandomHero.LabelLv.text		= "LV"+1.ToString();
			popupGetRandomUnit.RandomHero.LabelCost.text	= HaveMosterDBdata.Cost.ToString();
			popupGetRandomUnit.RandomHero.SpriteRank.spriteName	= COMMON.RankImgName(CurrentHaveMonster.MonsterRank);
			popupGetRandomUnit.RandomHero.SpriteIcon.spriteName	= HaveMosterDBdata.MonsterImgName+"_icon";
		}
		else
		{
			// Stays empty if the stored type matches none of the three currency types.
			string resultItemName = string.Empty;
			if(CurrrentRandomItemType == "RandomGold")
			{
				resultItemName = Localization.dictionary["Gold1"][User.UserLenguage];
			}
			else if(CurrrentRandomItemType == "RandomTreasure")
			{
				resultItemName = Localization.dictionary["Tresure1"][User.UserLenguage];
			}
			else if(CurrrentRandomItemType == "RandomSoulstone")
			{
				resultItemName = Localization.dictionary["Soulstone1"][User.UserLenguage];
			}
			
			////////////////////////////////////////
			//공용 팝업 하나 만들기
			GameObject tempObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
			PopupCommonNotice popupCommonNotice = tempObj.GetComponent<PopupCommonNotice> ();

			popupCommonNotice.LabelName.text		=Localization.dictionary["NOTICE"][User.UserLenguage];	
			// The item name and amount are the first and second format arguments, so where they
			// appear depends on the localized template. The language comes from DB.Instance.USER,
			// which Start also assigned to User.
			popupCommonNotice.LabelDescript.text	=string.Format(Localization.dictionary["Get Random Aount"][DB.Instance.USER.UserLenguage],resultItemName,CurrentAmount);
			
			//팝업 띄우기
			tempObj.transform.parent		= GameObject.Find("Shop").transform;
			tempObj.transform.localScale	= Vector3.one;
			tempObj.transform.localPosition	= new Vector3(0f, 0f, -300f);
		}
	}
}
