/*
 * Drives the endless-battle popup. SetUserEndlessRankingInfo reads the player's current mission
 * level, fills the level and cost labels, and spawns reward and ban icons under this object;
 * GoInfinityBattleScene and GoInfinityBattleSceneUseDia decide whether the Battle scene may load.
 * User and Awsddb are filled from DB.Instance on the first SetUserEndlessRankingInfo call, so that
 * call must come before the start, reset and enemy-popup handlers that dereference them.
 * ResetInfinitReady opens a yes/no popup whose Yes runs ResetInfinit, which pays out, resets
 * progress and saves, with ResetInfinitComplete showing the result notice.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PopupEndlessBattle : MonoBehaviour
{
    /// <summary>
    /// Player data read by every handler; filled from DB.Instance.USER on the first
    /// SetUserEndlessRankingInfo call.
    /// </summary>
    public UserInfo User;
    /// <summary>
    /// Used by ResetInfinit to save the reset; filled alongside User.
    /// </summary>
    public AWSDynamoDB Awsddb;
    /// <summary>
    /// Parent menu whose gold label is refreshed on reset and whose button state is changed when
    /// this popup closes.
    /// </summary>
    public yWaveSettingMenu waveMenu;
    // Size
    public UILabel LabelCostMax;

    // CurrentMissionLevel
    public UILabel LabelCurrentMissionLevel;

    // Ranking
    public GameObject PopupEndlessRankingObj;
    public UILabel LabelMyRank;
    public UILabel LabelMaxWave;
    public UILabel LabelMaxPoint;
    public UILabel LabelRank1;
    public UILabel LabelRank2;
    public UILabel LabelRank3;
    public UILabel LabelRank1Score;
    public UILabel LabelRank2Score;
    public UILabel LabelRank3Score; 
    /// <summary>
    /// Set to "0" by ResetInfinit once the reset payout has been granted.
    /// </summary>
    public UILabel LabelResetReward;
    /// <summary>
    /// Activated and filled by ShowMissionEnemy; its enemies are removed by CloseMissionEnemy.
    /// </summary>
    public GameObject PopupMissionEnemyObj;

    /// <summary>
    /// Guards the one-time copy of User and Awsddb from DB.Instance.
    /// </summary>
    public bool FirstStart = false;

    // 금지 시스템 팝업 오픈
    public UISprite SpriteBanOn;

    // Reward and ban icons made by the last SetUserEndlessRankingInfo, removed by the next one.
    public List<GameObject> ShownIconList = new List<GameObject>();

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // Send Start 05.28
    public void SetUserEndlessRankingInfo()
    {
        // Set User Info
        if (FirstStart == false)
        {
            // Cached here rather than in Start so the fields are ready whenever the popup is
            // refreshed.
            User = DB.Instance.USER;
            Awsddb = DB.Instance.AWSDDB;
            FirstStart = true;
        }

        // Icons from the previous refresh are destroyed so reopening the popup does not stack a
        // second set of rewards and bans.
        foreach (GameObject OldIcon in ShownIconList)
        {
            Destroy(OldIcon);
        }
        // Drops the references to the destroyed objects so the list holds only the icons made
        // below.
        ShownIconList.Clear();

        // The level comes from ChallengeEndlessCode through UserInfo; the same level keys the
        // cost, reward and ban lookups below.
        int MissionLevel = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);
        LabelCurrentMissionLevel.text = MissionLevel.ToString();
        // The cost cap is read from the level data for this same mission level.
        LabelCostMax.text = "Cost Max " + jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(MissionLevel).InfinityLevelCost;

        // 보상 UI 표시
        DungeonRewardList NowDungeonRewardList = jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(MissionLevel).InfinityLevelRewardList;
        // Kept separate from ShownIconList so the spreading step below only moves reward icons,
        // not ban icons.
        List<GameObject> RewardIconList = new List<GameObject>();
        for (int i = 0; i < NowDungeonRewardList.RewardList.Count; i++)
        {
            // Each reward type picks a prefab and sprite; a type not listed falls to default and
            // gets no icon, so it takes no part in the layout count.
            switch (NowDungeonRewardList.RewardList[i].RewardType)
            {
                case "Monster":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/RewardUnitIcon")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        // Monster rewards use a different prefab, base position and 1.8 scale from
                        // the PropertyReward icons, which all start at (0, 100).
                        NewObj.transform.localPosition = new Vector3(-65, 108, 0);
                        NewObj.transform.localScale = new Vector3(1.8f, 1.8f, 1);
                        RewardUnitIcon MyRewardUnitIcon = NewObj.GetComponent<RewardUnitIcon>();
                        // For Monster rewards RewardItem is used as a monster code; for the other
                        // types it is shown as an amount.
                        MonsterData MonsterInfo = jAssetBundleMng.MngMonsterData.Get(NowDungeonRewardList.RewardList[i].RewardItem);
                        // Sprite names are built from the monster data: image name plus "_icon",
                        // and "Cost_" plus the grade string.
                        MyRewardUnitIcon.MyIcon.spriteName = MonsterInfo.MonsterImgName + "_icon";
                        MyRewardUnitIcon.MyGrade.spriteName = "Cost_" + MonsterInfo.Grade;
                        MyRewardUnitIcon.MyCostLabel.text = MonsterInfo.Cost.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "Gold":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_gold";
                        // RewardItem is printed as the reward amount under the gold sprite.
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "SoulStone":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_soulstone";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "Diamond":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_diamond";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "ActionKey":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        // ActionKey icons are scaled to 0.6 instead of 1.
                        NewObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        // This case sets the type text label instead of SpriteRewardType, so the
                        // sprite keeps whatever the prefab has.
                        MyPropertyReward.LabelRewardType.text = "열쇠";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "NormalBox":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_box_a";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "RareBox":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_box_b";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "UniqueBox":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_box_c";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                case "ArtifactBox":
                    {
                        GameObject NewObj = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                        NewObj.transform.parent = this.gameObject.transform;
                        NewObj.transform.localPosition = new Vector3(0, 100, 0);
                        NewObj.transform.localScale = new Vector3(1, 1, 1);
                        PropertyReward MyPropertyReward = NewObj.GetComponent<PropertyReward>();
                        MyPropertyReward.SpriteRewardType.spriteName = "ui_icon_box_d";
                        MyPropertyReward.LabelReward.text = NowDungeonRewardList.RewardList[i].RewardItem.ToString();
                        RewardIconList.Add(NewObj);
                    }
                    break;
                default:
                    break;
            }
        }
        // Icons start at their base position and are spread on x: with two, the first moves -110
        // and the second +110 (two Gold icons end at -110 and 110); with three, the outer ones
        // move 170 and the middle stays. Any other count is left unmoved, so one icon stays
        // centred.
        if (RewardIconList.Count == 2)
        {
            RewardIconList[0].transform.localPosition += new Vector3(-110, 0, 0);
            RewardIconList[1].transform.localPosition += new Vector3(110, 0, 0);
        }
        else if (RewardIconList.Count == 3)
        {
            RewardIconList[0].transform.localPosition += new Vector3(-170, 0, 0);
            RewardIconList[2].transform.localPosition += new Vector3(170, 0, 0);
        }
        // Handed to ShownIconList so the next refresh destroys them.
        ShownIconList.AddRange(RewardIconList);

        // FCode keys the wave data that holds the ban codes for this mission level.
        int FCode = User.GetMissionFCode(MissionLevel);

        // 금지를 가지고 있는 가져올 클래스
        List<int> BanList = jAssetBundleMng.MngInfinityWaveData.Get(FCode).InfinityWaveBan.BanCodeList;

        // 금지 표시를 할 수 있는 스프라이트의 포지션
        List<float> BanPositionList = new List<float>();
        // x positions of the ban icon slots, 68 apart; ban i always goes into slot i, so these
        // four entries are all the slots there are.
        BanPositionList.Add(-258);
        BanPositionList.Add(-190);
        BanPositionList.Add(-122);
        BanPositionList.Add(-54);

        List<float> BanColorList = new List<float>();
        // Matching x positions for the X marks, each 35 to the right of its icon slot (-258 + 35 =
        // -223); the marks sit at y 254 against the icons' 294.
        BanColorList.Add(-223);
        BanColorList.Add(-155);
        BanColorList.Add(-87);
        BanColorList.Add(-19);

        // An empty ban list shows no ban icons.
        if (BanList.Count > 0)
        {
            for (int i = 0; i < BanList.Count; i++)
            {
                // 금지 조건이 몬스터가 아닌 등급일 경우
                if (BanList[i] > 5120000)
                {
                    // Codes above 5120000 are treated as grade bans and shown as a card icon
                    // rather than a monster portrait.
                    GameObject BanGradeObj = Instantiate(Resources.Load("UI/DungeonUnitIcon")) as GameObject;
                    BanGradeObj.transform.parent = this.gameObject.transform;
                    BanGradeObj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                    BanGradeObj.transform.localPosition = new Vector3(BanPositionList[i], 294, -15);
                    DungeonUnitIcon BanGradeIcon = BanGradeObj.GetComponent<DungeonUnitIcon>();

                    // 5120001 to 5120003 map to the three card sprites; any other code above
                    // 5120000 keeps the prefab's default sprite.
                    switch (BanList[i])
                    {
                        case 5120001:
                            BanGradeIcon.MyIcon.spriteName = "CARD_NORMAL";
                            break;
                        case 5120002:
                            BanGradeIcon.MyIcon.spriteName = "CARD_UNIQUE";
                            break;
                        case 5120003:
                            BanGradeIcon.MyIcon.spriteName = "CARD_ARTIFACT";
                            break;
                    }
                    // Depth 20 and the disabled cost, grade and level parts leave only the bare
                    // picture.
                    BanGradeIcon.MyIcon.depth = 20;
                    BanGradeIcon.MyCostLabel.enabled = false;
                    BanGradeIcon.MyGrade.enabled = false;
                    BanGradeIcon.MyLevelLabel.enabled = false;

                    GameObject BanMarkObj = Instantiate(Resources.Load("UI/HeroBanX")) as GameObject;
                    BanMarkObj.transform.parent = this.gameObject.transform;
                    BanMarkObj.transform.localScale = new Vector3(1f, 1f, 1);
                    BanMarkObj.transform.localPosition = new Vector3(BanColorList[i], 254, -15);
                    ShownIconList.Add(BanGradeObj);
                    ShownIconList.Add(BanMarkObj);
                    // Skips the monster lookup below, which applies only to monster codes.
                    continue;
                }

                // Codes of 5120000 or lower are looked up as monster codes.
                MonsterData BanMonsterData = jAssetBundleMng.MngMonsterData.Get(BanList[i]);

                GameObject BanObj = Instantiate(Resources.Load("UI/DungeonUnitIcon")) as GameObject;
                BanObj.transform.parent = this.gameObject.transform;
                BanObj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                BanObj.transform.localPosition = new Vector3(BanPositionList[i], 294, -15);
                DungeonUnitIcon BanIcon = BanObj.GetComponent<DungeonUnitIcon>();

                BanIcon.MyIcon.spriteName = BanMonsterData.MonsterImgName + "_icon";
                BanIcon.MyIcon.depth = 20;
                BanIcon.MyCostLabel.enabled = false;
                BanIcon.MyGrade.enabled = false;
                BanIcon.MyLevelLabel.enabled = false;

                GameObject BanUnitMarkObj = Instantiate(Resources.Load("UI/HeroBanX")) as GameObject;
                BanUnitMarkObj.transform.parent = this.gameObject.transform;
                BanUnitMarkObj.transform.localScale = new Vector3(1f, 1f, 1);
                BanUnitMarkObj.transform.localPosition = new Vector3(BanColorList[i], 254, -15);
                // Both the icon and its X mark are tracked for cleanup on the next refresh.
                ShownIconList.Add(BanObj);
                ShownIconList.Add(BanUnitMarkObj);
            }
        }
    }

	public void GoInfinityBattleScene()
	{
        // Counts the filled slots of deck index 1, the deck that is checked before entering.
        int HeroSetNumber = 0;

        // Level and FCode are derived exactly as in SetUserEndlessRankingInfo, so the bans checked
        // here are the ones the popup displayed.
        int MissionLevel = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);
        int FCode = User.GetMissionFCode(MissionLevel);

        // 금지된 몬스터들의 셋팅을 가져올 클래스
        List<int> BanList = jAssetBundleMng.MngInfinityWaveData.Get(FCode).InfinityWaveBan.BanCodeList;

        bool AbleStart = true;

        // 덱에 배치된 몬스터 수 검사
        for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[1].WaveList.Count; i++)
        {
            //가마 몬스터에 덱 파티 1번 몬스터 넣기
            HaveMonster TempMonster = User.UserWaveDeckList.WaveDeckAll[1].WaveList[i].Monster;

            MonsterData HaveMonsterData = jAssetBundleMng.MngMonsterData.Get(TempMonster.MonsterCode);

            // Entries whose monster is named "Blank" are not counted toward the filled total.
            if(HaveMonsterData.MonsterName == "Blank")
            {
                continue;
            }

            HeroSetNumber = HeroSetNumber + 1;
        }
        // Fewer than six counted monsters shows the NotEnoughHeroes notice and returns before the
        // ban check; for example, five filled slots block entry.
        if (HeroSetNumber < 6)
        {
            AbleStart = true;
            GameObject PopupCommonNoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice MyPopupCommonNotice = PopupCommonNoticeObj.GetComponent<PopupCommonNotice>();
            // Notice texts are looked up by key in the player's language.
            MyPopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            MyPopupCommonNotice.LabelDescript.text = Localization.dictionary["NotEnoughHeroes"][User.UserLenguage];
            PopupCommonNoticeObj.transform.parent = this.gameObject.transform;
            PopupCommonNoticeObj.transform.localScale = new Vector3(1, 1, 1);
            PopupCommonNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
            return;
        }

        // 금지 등급이나 금지 몬스터를 가지고 있으면 미궁진행을 할 수 없도록 처리
        if (BanList.Count > 0)
        {
            // Each ban code is checked against every slot in deck index 1; the inner break only
            // ends that code's scan, so later codes are still checked, but one match is enough to
            // block.
            for (int i = 0; i < BanList.Count; i++)
            {

                // 금지 등급인지 검사
                if (BanList[i] > 5120000)
                {
                    // GradeName stays empty for a code above 5120000 other than the three listed,
                    // and is then compared as an empty string.
                    string GradeName = string.Empty;

                    switch (BanList[i])
                    {
                        case 5120001:
                            GradeName = "Normal";
                            break;
                        case 5120002:
                            GradeName = "Unique";
                            break;
                        case 5120003:
                            GradeName = "Artifact";
                            break;
                    }

                    for (int j = 0; j < User.UserWaveDeckList.WaveDeckAll[1].WaveList.Count; j++)
                    {
                        //가마 몬스터에 덱 파티 1번 몬스터 넣기
                        HaveMonster TempMonster = User.UserWaveDeckList.WaveDeckAll[1].WaveList[j].Monster;

                        MonsterData HaveMonsterData = jAssetBundleMng.MngMonsterData.Get(TempMonster.MonsterCode);

                        // Compared against the same Grade string that builds the "Cost_" sprite
                        // names.
                        if (HaveMonsterData.Grade == GradeName)
                        {
                            AbleStart = false;
                            break;
                        }
                    }
                }
                // 금지 몬스터라면
                else
                {
                    for (int j = 0; j < User.UserWaveDeckList.WaveDeckAll[1].WaveList.Count; j++)
                    {
                        //가마 몬스터에 덱 파티 1번 몬스터 넣기
                        HaveMonster TempMonster = User.UserWaveDeckList.WaveDeckAll[1].WaveList[j].Monster;

                        MonsterData HaveMonsterData = jAssetBundleMng.MngMonsterData.Get(TempMonster.MonsterCode);

                        // Monster bans compare the deck monster's code directly with the ban code.
                        if (HaveMonsterData.MonsterCode == BanList[i])
                        {
                            AbleStart = false;
                            break;
                        }
                    }
                }
            }

            // AbleStart가 거짓이라면 미궁전을 플레이 할 수 없다.
            // 미궁전을 플레이 할 수 없다는 메시지 창을 띄우자.
            if (AbleStart == false)
            {
                // Shows the BanHero notice and returns without loading.
                GameObject PopupCommonNoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
                PopupCommonNotice MyPopupCommonNotice = PopupCommonNoticeObj.GetComponent<PopupCommonNotice>();
                MyPopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
                MyPopupCommonNotice.LabelDescript.text = Localization.dictionary["BanHero"][User.UserLenguage];
                PopupCommonNoticeObj.transform.parent = this.gameObject.transform;
                PopupCommonNoticeObj.transform.localScale = new Vector3(1, 1, 1);
                PopupCommonNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
                return;
            }
        }
        // Codes of 750 or more show the LastMissionClear notice; there is no return here, and
        // clearing AbleStart is what keeps the scene from loading.
        if (User.UserEndlessInfoData.ChallengeEndlessCode >= 750)
        {
            AbleStart = false;
            GameObject PopupCommonNoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice MyPopupCommonNotice = PopupCommonNoticeObj.GetComponent<PopupCommonNotice>();
            MyPopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            MyPopupCommonNotice.LabelDescript.text = Localization.dictionary["LastMissionClear"][User.UserLenguage];
            PopupCommonNoticeObj.transform.parent = this.gameObject.transform;
            PopupCommonNoticeObj.transform.localScale = new Vector3(1, 1, 1);
            PopupCommonNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
        }
        // Reached as true only if the ban check and the 750 limit both passed.
        if (AbleStart)
        {
            // The loading screen, play mode and battle kind are all set before the scene load
            // starts.
            User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();
            DB.Instance.MyPlayMode = PLAYMODE.CHALLENGE;
            User.UserBattleKind = BATTLEKIND.INFINITYBATTLE;
            SOUND.Instance.StopBGM();
            // Starts loading the Battle scene asynchronously.
            Application.LoadLevelAsync("Battle");
        }
    }

    /// <summary>
    /// Enters for 50 diamonds, running none of the deck, ban or 750 checks that
    /// GoInfinityBattleScene applies.
    /// </summary>
    public void GoInfinityBattleSceneUseDia()
    {
        // Below 50 diamonds only a notice is shown, with fixed English text instead of localized
        // keys.
        if (User.UserHaveProperty.UserDiamond < 50)
        {
            GameObject PopupCommonNoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice MyPopupCommonNotice = PopupCommonNoticeObj.GetComponent<PopupCommonNotice>();
            MyPopupCommonNotice.LabelName.text = "No Start";
            MyPopupCommonNotice.LabelDescript.text = "Less Diamond";
            PopupCommonNoticeObj.transform.parent = this.gameObject.transform;
            PopupCommonNoticeObj.transform.localScale = new Vector3(1, 1, 1);
            PopupCommonNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
        }
        else
        {
            User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();
            // The 50 diamonds are taken off the local balance in UserHaveProperty.
            User.UserHaveProperty.UserDiamond -= 50;
            DB.Instance.MyPlayMode = PLAYMODE.CHALLENGE;
            User.UserBattleKind = BATTLEKIND.INFINITYBATTLE;
            SOUND.Instance.StopBGM();
            Application.LoadLevelAsync("Battle");
        }   
    }
    // Send End 05.28

    // Send Start 03.18 - 미궁전 리셋
    public void ResetInfinitReady()
    {
        // Confirmation popup; the reset only happens if the player picks Yes.
        GameObject PopupCommonNotice2Obj = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        PopupCommonNotice2 MyPopupCommonNotice2 = PopupCommonNotice2Obj.GetComponent<PopupCommonNotice2>();
        MyPopupCommonNotice2.LabelName.text = "Reset Endless Battle";
        MyPopupCommonNotice2.LabelDescript.text = "Do You want Endless Battle Reset?";
        // Wires the Yes button straight to ResetInfinit.
        MyPopupCommonNotice2.YesFunc = ResetInfinit;
        PopupCommonNotice2Obj.transform.parent = this.gameObject.transform;
        PopupCommonNotice2Obj.transform.localScale = new Vector3(1, 1, 1);
        PopupCommonNotice2Obj.transform.localPosition = new Vector3(0, 0, -300);
    }
    public void ResetInfinit()
    {
        // Both payouts use the code before it is reset below, so this order matters: at code 11
        // the player gets (11 - 1) * 30 = 300 gold and 300 treasure points, and at code 1 nothing.
        User.UserHaveProperty.UserGold += (User.UserEndlessInfoData.ChallengeEndlessCode - 1)*30;
        // Refreshes the menu's gold label straight away, before the save completes.
        waveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
        User.UserHaveProperty.UserTreasurePoint += (User.UserEndlessInfoData.ChallengeEndlessCode - 1) * 30;
        // Progress returns to code 1 only after both payouts are computed; the save that follows
        // passes ResetInfinitComplete as its success callback and the default fail handler.
        User.UserEndlessInfoData.ChallengeEndlessCode = 1;
        LabelResetReward.text = "0";

        // 리셋팅이 즉시 반영될 수 있도록
        Awsddb.DdbSaveUserInfo(ResetInfinitComplete, Awsddb.DDbDefaultFail, false);
    }
    public void ResetInfinitComplete()
    {
        // Runs only as the success callback of the save started in ResetInfinit.
        User.ChangeServerState(2);
        GameObject PopupCommonNoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice MyPopupCommonNotice = PopupCommonNoticeObj.GetComponent<PopupCommonNotice>();
        MyPopupCommonNotice.LabelName.text = "Complete Reset";
        MyPopupCommonNotice.LabelDescript.text = "Endless Battle Reset Complete";
        PopupCommonNoticeObj.transform.parent = this.gameObject.transform;
        PopupCommonNoticeObj.transform.localScale = new Vector3(1, 1, 1);
        PopupCommonNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
    }
    // Send End 03.18 - 미궁전 리셋

    // 팝업 닫기
    public void ClossPopupEndlessBattle()
    {
        // Tells waveMenu to change its button state before this popup is hidden.
        waveMenu.ChangeWaveSetBtn(4);
        this.gameObject.SetActive(false);
    }


    public void ShowTopEndlessRanker()
    {
        // Activated first; GetEndlessRankerData then fills the list through its server callback.
        PopupEndlessRankingObj.SetActive(true);
        PopupEndlessRankingObj.GetComponent<PopupEndlessRanking>().GetEndlessRankerData();
    }

    public void ShowMissionEnemy()
    {
        PopupMissionEnemyObj.SetActive(true);
        // Recorded on User as its CurrentOpenPopupInPopupActiveFalse.
        User.CurrentOpenPopupInPopupActiveFalse = PopupMissionEnemyObj;
        PopupMissionEnemyObj.GetComponent<PopupMissionEnemy>().CreateMissionEnemy();
    }

    public void CloseMissionEnemy()
    {
        // Only removes the enemies; this method does not deactivate PopupMissionEnemyObj.
        PopupMissionEnemyObj.GetComponent<PopupMissionEnemy>().DestroyMissionEnemy();
    }


}
