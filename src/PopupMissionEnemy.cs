/*
 * Fills a grid with one icon for each enemy of the current endless mission, and clears the grid
 * again. CreateMissionEnemy turns the user's ChallengeEndlessCode into a mission level, maps that
 * level to an FCode, and reads that wave's monster codes. DestroyMissionEnemy removes the icons
 * and hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupMissionEnemy : MonoBehaviour
{
	public UIGrid MissionEnemyGrid;

	public void CreateMissionEnemy()
	{
		UserInfo User = DB.Instance.USER;
		int MissionLevel = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);
		int FCode = User.GetMissionFCode(MissionLevel);
		List<int> EnemyList = jAssetBundleMng.MngInfinityWaveData.Get(FCode).MonsterCodeList;

		for (int i = 0; i < EnemyList.Count; i++)
		{
			GameObject UnitIcon = Instantiate(Resources.Load("UI/DungeonUnitIcon")) as GameObject;
			// After the icon is reparented, its scale is set back to one so it keeps its prefab
			// size in the grid.
			UnitIcon.transform.parent = MissionEnemyGrid.transform;
			UnitIcon.transform.localScale = Vector3.one;
			DungeonUnitIcon TheUnitIcon = UnitIcon.GetComponent<DungeonUnitIcon>();

			MonsterData TheMonsterClassData = jAssetBundleMng.MngMonsterData.Get(EnemyList[i]);

			// Every icon shows the mission level, and its cost and grade are hidden.
			TheUnitIcon.MyLevelLabel.text = "LV" + MissionLevel.ToString();
			TheUnitIcon.MyCostLabel.enabled = false;
			TheUnitIcon.MyGrade.enabled = false;
			TheUnitIcon.MyIcon.spriteName = TheMonsterClassData.MonsterImgName + "_icon";
		}
		// Runs once, after every icon has been added, so the grid lays them all out.
		MissionEnemyGrid.Reposition();
	}

	public void DestroyMissionEnemy()
	{
		// Children are gathered first so the loop below does not destroy objects while it is still
		// walking the transform's children.
		List<GameObject> IconList = new List<GameObject>();
		foreach (Transform child in MissionEnemyGrid.transform)
		{
			IconList.Add(child.gameObject);
		}
		for (int i = 0; i < IconList.Count; i++)
		{
			NGUITools.Destroy(IconList[i]);
		}
		gameObject.SetActive(false);
	}
}
