/*
 * Drives the endless-battle popup and nearby UI through Host messages, then checks the labels,
 * sprites, child transforms and global state they leave behind. Each test gets a fresh scene from
 * Scene.Start, either directly or through Open. Open stores the challenge code before the popup
 * lays out its ranking info, so every check follows from that code. Made gathers the panel's
 * children by name for counting and position checks. PlayerLoop.Step runs before an assertion that
 * depends on work the code under test finishes on a later frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndlessTests
{
    /// <summary>
    /// Order matters: the challenge code has to be stored before SetUserEndlessRankingInfo runs,
    /// because that call reads the code to build its labels and icons. The popup is activated
    /// before the layout message is sent to it.
    /// </summary>
    static PopupEndlessBattle Open(int code)
    {
        Scene.Start();
        Scene.User.UserEndlessInfoData.ChallengeEndlessCode = code;
        Host.Send("PopupEndlessBattle", "SetActive", "True");
        Host.Send("PopupEndlessBattle", "SetUserEndlessRankingInfo");
        return Host.Find("PopupEndlessBattle").GetComponent<PopupEndlessBattle>();
    }

    /// <summary>
    /// Scans only the panel's direct children, so icons nested under another child would not be
    /// counted. The list keeps transform order, which the tests rely on to pick out the first,
    /// second and third icon.
    /// </summary>
    static List<Transform> Made(PopupEndlessBattle panel, string name)
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in panel.transform) if (t.name == name) list.Add(t);
        return list;
    }

    [Fact]
    public void PanelShowsLevelCostThreeSpreadRewardsAndUnitBans()
    {
        // Code 251 is level 6: three rewards (soul stone, key, diamond), Defender and Archer banned.
        PopupEndlessBattle panel = Open(251);
        Assert.Equal("6", panel.LabelCurrentMissionLevel.text);
        Assert.Equal("Cost Max 50", panel.LabelCostMax.text);
        List<Transform> rewards = Made(panel, "PropertyReward");
        Assert.Equal(3, rewards.Count);
        Assert.Equal("ui_icon_soulstone", rewards[0].GetComponent<PropertyReward>().SpriteRewardType.spriteName);
        Assert.Equal("열쇠", rewards[1].GetComponent<PropertyReward>().LabelRewardType.text);
        // The three rewards sit 170 apart and centred on zero, at -170, 0 and 170.
        Assert.Equal(new float[] { -170, 0, 170 }, rewards.ConvertAll(t => t.localPosition.x));

        List<Transform> bans = Made(panel, "DungeonUnitIcon");
        List<Transform> marks = Made(panel, "HeroBanX");
        Assert.Equal(new[] { "defender_icon", "archer_icon" }, bans.ConvertAll(t => t.GetComponent<DungeonUnitIcon>().MyIcon.spriteName));
        Assert.Equal(2, marks.Count);
        // The second ban icon and its cross mark differ by 35 in x and -40 in y, so each X is
        // offset from its icon rather than drawn on top of it.
        Assert.Equal(new Vector3(-190, 294, -15), bans[1].localPosition);
        Assert.Equal(new Vector3(-155, 254, -15), marks[1].localPosition);

        // Shown again at level 10: only that level's icons stand.
        Scene.User.UserEndlessInfoData.ChallengeEndlessCode = 451;
        // Sending the layout again for a new code must remove the previous level's icons. The step
        // lets removed children leave the hierarchy before they are counted. Level 6 had three
        // property rewards; level 10 expects one property reward and one unit reward.
        Host.Send("PopupEndlessBattle", "SetUserEndlessRankingInfo");
        PlayerLoop.Step();
        Assert.Single(Made(panel, "PropertyReward"));
        Assert.Single(Made(panel, "RewardUnitIcon"));
        Assert.Equal(2, Made(panel, "DungeonUnitIcon").Count);
        Assert.Equal(2, Made(panel, "HeroBanX").Count);
    }

    [Fact]
    public void TwoRewardsSpreadAndGradeBanShowsItsCard()
    {
        // Level 10: a Monster reward and gold, a FireMage ban and an Artifact grade ban.
        PopupEndlessBattle panel = Open(451);
        Transform unit = Made(panel, "RewardUnitIcon")[0];
        Transform gold = Made(panel, "PropertyReward")[0];
        // With two rewards, the unit icon at (-175, 108) and the gold at (110, 100) use a
        // different spread from the three-reward row.
        Assert.Equal(new Vector3(-175, 108, 0), unit.localPosition);
        Assert.Equal(new Vector3(110, 100, 0), gold.localPosition);
        Assert.Equal("Cost_Unique", unit.GetComponent<RewardUnitIcon>().MyGrade.spriteName);
        // The grade ban is drawn as the second DungeonUnitIcon with a card sprite in place of a
        // unit icon, and it still gets its own X, which makes two marks.
        Assert.Equal("CARD_ARTIFACT", Made(panel, "DungeonUnitIcon")[1].GetComponent<DungeonUnitIcon>().MyIcon.spriteName);
        Assert.Equal(2, Made(panel, "HeroBanX").Count);
    }

    [Fact]
    public void StartGoesToBattleWithMusicStopped()
    {
        // Level 4 bans the Artifact grade, which deck 1 (six Normal units) does not hold.
        Open(151);
        Host.Send("BGMList", "SetActive", "True");
        // Stepping once after BGMList is activated lets the music start, so the later check shows
        // that GoInfinityBattleScene stopped it.
        PlayerLoop.Step();
        Assert.True(SOUND.Instance.MusicPlayer.isPlaying);
        Host.Send("PopupEndlessBattle", "GoInfinityBattleScene");
        // A null notice means no refusal was shown. The start then shows the loading box, sets the
        // play mode and battle kind, and requests the Battle scene.
        Assert.Null(Scene.Notice());
        Assert.True(Host.Find("LoadingContents/LoadingBoxObj").activeSelf);
        Assert.True(DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE && Scene.User.UserBattleKind == BATTLEKIND.INFINITYBATTLE);
        Assert.False(SOUND.Instance.MusicPlayer.isPlaying);
        Assert.Equal(new[] { "Battle" }, Application.requestedLevels);
    }

    [Theory]
    [InlineData(401, "BanHero")]          // level 9 bans the Normal grade
    [InlineData(251, "BanHero")]          // level 6 bans Defender and Archer
    [InlineData(750, "LastMissionClear")] // level 15's bans miss deck 1: only the code stops it
    public void StartIsRefused(int code, string key)
    {
        // Each case must show the localized text for its key and request no scene. Code 750 is
        // refused with LastMissionClear even though none of its bans match deck 1.
        Open(code);
        Host.Send("PopupEndlessBattle", "GoInfinityBattleScene");
        Assert.Equal(Scene.Text(key), Scene.Notice());
        Assert.Empty(Application.requestedLevels);
    }

    [Fact]
    public void StartWithFiveUnitsIsRefused()
    {
        Open(1);
        // Opening the endless wave menu and removing the unit in socket 0 leaves five units, which
        // must be refused with NotEnoughHeroes.
        Host.Send("WaveMenu", "SetWaveEndless");
        Host.Send("Socet0/Defender", "MenuClick");
        Host.Send("IconSubMenu", "OnRemove");
        Host.Send("PopupEndlessBattle", "GoInfinityBattleScene");
        Assert.Equal(Scene.Text("NotEnoughHeroes"), Scene.Notice());
        Assert.Empty(Application.requestedLevels);
    }

    [Fact]
    public void DiamondStartNeedsFifty()
    {
        // The diamond start does not refuse code 750, unlike the plain start. It needs 50
        // diamonds: 49 is refused, and 50 is spent in full, leaving 0.
        Open(750);
        Scene.User.UserHaveProperty.UserDiamond = 49;
        Host.Send("PopupEndlessBattle", "GoInfinityBattleSceneUseDia");
        Assert.Equal("Less Diamond", Scene.Notice());
        Assert.Empty(Application.requestedLevels);

        // Fifty pays for a start even at code 750.
        Scene.User.UserHaveProperty.UserDiamond = 50;
        Host.Send("PopupEndlessBattle", "GoInfinityBattleSceneUseDia");
        Assert.Equal(0, Scene.User.UserHaveProperty.UserDiamond);
        Assert.Equal(new[] { "Battle" }, Application.requestedLevels);
    }

    [Fact]
    public void ResetRefundsPerCodeAndSaves()
    {
        Open(251);
        Host.Send("PopupEndlessBattle", "ResetInfinitReady");
        Host.Send("PopupCommonNotice2", "ClickYes");
        // For code 251 the expected refund is 250 * 30 = 7500, added to both assumed starting
        // balances (50000 gold and 3000 treasure points). The code then returns to 1.
        Assert.Equal(50000 + 250 * 30, Scene.User.UserHaveProperty.UserGold);
        Assert.Equal(3000 + 250 * 30, Scene.User.UserHaveProperty.UserTreasurePoint);
        Assert.Equal(1, Scene.User.UserEndlessInfoData.ChallengeEndlessCode);
        // The notice comes from the save's success callback.
        Assert.Equal("Endless Battle Reset Complete", Scene.Notice());
    }

    [Fact]
    public void MissionEnemiesShowAndGo()
    {
        PopupEndlessBattle panel = Open(101);
        Host.Send("PopupEndlessBattle", "ShowMissionEnemy");
        Transform grid = Host.Find("MissionEnemyGrid").transform;
        // Code 101's mission lists three enemies, and the third is checked for its icon and level
        // label.
        Assert.Equal(3, grid.childCount);
        DungeonUnitIcon third = grid.GetChild(2).GetComponent<DungeonUnitIcon>();
        Assert.Equal("spearman_icon", third.MyIcon.spriteName);
        Assert.Equal("LV3", third.MyLevelLabel.text);
        // The enemy popup is registered as the current in-popup window. Closing it empties the
        // grid, counted after a step, and hides the popup.
        Assert.Same(panel.PopupMissionEnemyObj, Scene.User.CurrentOpenPopupInPopupActiveFalse);
        Host.Send("PopupEndlessBattle", "CloseMissionEnemy");
        PlayerLoop.Step();
        Assert.Equal(0, grid.childCount);
        Assert.False(panel.PopupMissionEnemyObj.activeSelf);
    }

    [Fact]
    public void RankerOpensAndPanelCloses()
    {
        PopupEndlessBattle panel = Open(1);
        Host.Send("PopupEndlessBattle", "ShowTopEndlessRanker");
        Assert.True(panel.PopupEndlessRankingObj.activeSelf);
        Host.Send("PopupEndlessBattle", "ClossPopupEndlessBattle");
        Assert.False(panel.gameObject.activeSelf);
        // Closing the panel also resets the wave menu's endless button sprite.
        Assert.Equal("ui_btn_dec_EB02", Scene.Wave.SpriteEndlessWaveBtn.spriteName);
    }

    [Fact]
    public void DungeonPreviewShowsFirstWave()
    {
        Scene.Start();
        Host.Send("UserDungeon", "SetActive", "True");
        Host.Send("UserDungeon", "CreateDungeonMonsterList");
        Transform grid = Host.Find("DungeonListGrid").transform;
        // The first wave yields four grid entries: a unit, a blank slot with its icon and labels
        // disabled, a green timer showing 5 sec. with the delay card sprite, and a fourth entry
        // that is not inspected.
        Assert.Equal(4, grid.childCount);
        DungeonUnitIcon unit = grid.GetChild(0).GetComponent<DungeonUnitIcon>();
        DungeonUnitIcon blank = grid.GetChild(1).GetComponent<DungeonUnitIcon>();
        DungeonUnitIcon timer = grid.GetChild(2).GetComponent<DungeonUnitIcon>();
        Assert.Equal("LV3", unit.MyLevelLabel.text);
        Assert.Equal("defender_icon", unit.MyIcon.spriteName);
        Assert.False(blank.MyIcon.enabled || blank.MyLevelLabel.enabled || blank.MyLabel.enabled);
        Assert.Equal("5", timer.MyLevelLabel.text);
        Assert.Equal("sec.", timer.MyCostLabel.text);
        Assert.Equal(new Color(0.03f, 1f, 0f), timer.MyLevelLabel.color);
        Assert.Equal("Delaytime_card", timer.MyIcon.spriteName);
    }

    static PopupGetRewardBox ShowBox(GetRewardBoxData data)
    {
        Host.Send("PopupGetRewardBox", "SetActive", "True");
        PopupGetRewardBox popup = Host.Find("PopupGetRewardBox").GetComponent<PopupGetRewardBox>();
        // CreateBoxReward is called directly, between activation and ShowGetRewardBox, so the
        // items exist before the show step decides which one is visible.
        popup.CreateBoxReward(data);
        Host.Send("PopupGetRewardBox", "ShowGetRewardBox");
        return popup;
    }

    [Fact]
    public void RewardBoxShowsEachRewardInTurn()
    {
        Scene.Start();
        GetRewardBoxData data = new GetRewardBoxData { GetGold = 100, GetDiamond = 5 };
        data.NormalCardCodeList.Add(5110003);
        data.NormalCardRankList.Add("S");
        PopupGetRewardBox popup = ShowBox(data);
        List<GameObject> items = new List<GameObject>(popup.GetRewardBoxObjList);
        // Gold, diamond and one normal card give 3; fields left unset add nothing to the count.
        Assert.Equal(3, popup.RewardMaxCnt);
        Assert.Equal("ui_icon_gold", items[0].GetComponent<PropertyReward>().SpriteRewardType.spriteName);
        Assert.Equal("ui_icon_diamond", items[1].GetComponent<PropertyReward>().SpriteRewardType.spriteName);
        Assert.Equal("ui_rank_S", items[2].GetComponent<yUnitIcon>().MyRankSprite.spriteName);
        // Only the first reward is active after the show. Each ClickOk hides the current reward
        // and shows the next one. The click after the last reward closes the popup, empties the
        // list and removes the built items.
        Assert.Equal(new[] { true, false, false }, items.ConvertAll(o => o.activeSelf));
        Host.Send("PopupGetRewardBox", "ClickOk");
        Assert.Equal(new[] { false, true, false }, items.ConvertAll(o => o.activeSelf));
        Host.Send("PopupGetRewardBox", "ClickOk");
        Host.Send("PopupGetRewardBox", "ClickOk");
        PlayerLoop.Step();
        Assert.False(popup.gameObject.activeSelf);
        Assert.Empty(popup.GetRewardBoxObjList);
        Assert.Equal(0, popup.RewardBoxItemsObj.transform.childCount);
    }

    [Fact]
    public void RewardBoxUsedTwiceStartsFromItsFirstReward()
    {
        Scene.Start();
        PopupGetRewardBox popup = ShowBox(new GetRewardBoxData { GetGold = 100, GetSoulStone = 7 });
        Host.Send("PopupGetRewardBox", "ClickOk");
        Host.Send("PopupGetRewardBox", "ClickOk");
        PlayerLoop.Step();

        // A second use must rebuild from the new data and start again at index 0. With one
        // treasure reward, a single ClickOk closes the popup.
        ShowBox(new GetRewardBoxData { GetTreasure = 9 });
        Assert.True(popup.GetRewardBoxObjList[0].activeSelf);
        Assert.Equal("9", popup.GetRewardBoxObjList[0].GetComponent<PropertyReward>().LabelReward.text);
        Host.Send("PopupGetRewardBox", "ClickOk");
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void HeroBookShowsTheUnit()
    {
        Scene.Start();
        // Clicking a book icon opens the hero info and records it as the current in-popup window.
        // The fields shown are the Defender's.
        Host.Send("UnitBookIcon", "OnClick");
        BookHeroInfo info = Host.Find("BookHeroInfoObj").GetComponent<BookHeroInfo>();
        Assert.True(info.gameObject.activeSelf);
        Assert.Same(info.gameObject, Scene.User.CurrentOpenPopupInPopupActiveFalse);
        Assert.Equal("Defender", info.LabelName.text);
        Assert.Equal("Cost_Normal", info.SpriteGrade.spriteName);
        Assert.Equal("3", info.LabelCost.text);
        Assert.Equal("defender_icon", info.SpriteIcon.spriteName);
    }
}
