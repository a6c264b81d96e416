/*
 * Fills a grid with one icon per monster in the first wave deck of DungeonInfo, which must be set
 * before CreateDungeonMonsterList runs. Each entry is converted to a HaveMonster, and its class
 * data is looked up by monster code to choose how the icon is drawn. The grid is repositioned
 * after all icons exist.
 */
using UnityEngine;

public class UserDungeon : MonoBehaviour 
{
	public UIGrid DungeonListGrid;
	public DungeonWaveData DungeonInfo;
	public UserInfo User;
	public AWSDynamoDB Awsddb;
	public bool IsChallenge = false;
	public yWaveSettingMenu WaveManager;
	public int DungeonCode;
		
	public bool IsBattleSceneMove = false;
	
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
	
	public void CreateDungeonMonsterList()
	{
		for(int i = 0 ; i < DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count; i ++)
		{
			GameObject UnitIcon = Instantiate(Resources.Load("UI/DungeonUnitIcon")) as GameObject ;
			UnitIcon.transform.parent = DungeonListGrid.transform;
			UnitIcon.transform.localScale = Vector3.one;
			DungeonUnitIcon TheUnitIcon = UnitIcon.GetComponent<DungeonUnitIcon>();						
			
			HaveMonster birth = DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList[i].Monster.ConvertToHaveMonster() ;
            
            MonsterData TheMonsterClassData = jAssetBundleMng.MngMonsterData.Get(birth.MonsterCode) ;
            
			// Blank entries keep an icon with every part hidden, so they still hold a place in the
			// grid.
			if(TheMonsterClassData.MonsterName == "Blank")
			{
				TheUnitIcon.MyLevelLabel.enabled = false;
				TheUnitIcon.MyCostLabel.enabled = false;
				TheUnitIcon.MyGrade.enabled = false;
				TheUnitIcon.MyIcon.enabled = false;
				TheUnitIcon.MyLabel.enabled = false;
			}
			else if(TheMonsterClassData.MonsterName == "Timer")
			{
				// For a Timer the level value is shown as a number of seconds, in green with a
				// sec. suffix, and both labels move to fixed spots on the card.
				TheUnitIcon.MyLevelLabel.text = birth.MonsterLv.ToString();
				TheUnitIcon.MyLevelLabel.color = new Color(0.03F,1.0f,0.0f) ;
				TheUnitIcon.MyLevelLabel.pivot = UIWidget.Pivot.Center ;
				TheUnitIcon.MyLevelLabel.fontSize = 42 ;
				
				TheUnitIcon.MyCostLabel.text = "sec." ;
				TheUnitIcon.MyLevelLabel.transform.localPosition = new Vector3(68,-60 ,0);
				TheUnitIcon.MyCostLabel.color = new Color(0.03F,1.0f,0.0f) ;
				TheUnitIcon.MyCostLabel.fontSize = 18 ;
				TheUnitIcon.MyCostLabel.transform.localPosition = new Vector3(71, -92 ,0);
				
				TheUnitIcon.MyIcon.spriteName = "Delaytime_card";
				TheUnitIcon.MyGrade.enabled = false;
				
			}
			else
			{
				TheUnitIcon.MyLevelLabel.text = "LV"+birth.MonsterLv.ToString();
				TheUnitIcon.MyCostLabel.enabled = false;
				TheUnitIcon.MyGrade.enabled = false;
				// Other monsters show their level and an icon sprite named after the image name
				// with _icon appended.
				TheUnitIcon.MyIcon.spriteName = TheMonsterClassData.MonsterImgName + "_icon";
			}
			
			
		}
		DungeonListGrid.Reposition();
	}
}
