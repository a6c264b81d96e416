/*
 * Drives the wave deck menu the way a player would and checks its labels, its deck slots and what
 * it saves. Each test begins with Scene.Start, sends button methods to objects named by path with
 * Host.Send, and advances frames with PlayerLoop.Step. The helpers find units by the suffix of
 * their unique number, compare the live deck in UserWaveDeckList with the deck saved as JSON under
 * ChangeDeck, and close each notice popup after reading its text. Where a result depends on
 * Random, the test seeds it first so the run repeats.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class DeckTests
{
    /// <summary>
    /// Deck 0 is shown at start. Switching to the Dungeon deck, wave number 2, which holds no
    /// units, puts all ten owned units back in the inventory, drops the cost to 0 of 40 and stores
    /// 2 as the last wave in PlayerPrefs.
    /// </summary>
    [Fact]
    public void DecksLoadAfterTheTablesAndSwitch()
    {
        Scene.Start();
        yWaveSettingMenu wave = Scene.Wave;
        Assert.Equal(yWaveSettingMenu.WAVESETTINGSTATE.PlAY, wave.MyState);
        // Deck 0 holds two units, so eight of the ten owned units are in the inventory.
        Assert.Equal(8, wave.UnitInventoryGrid.transform.childCount);
        Assert.Equal("50000", wave.LabelGold.text);

        Host.Send("WaveMenu", "SetWaveDungeon");
        Assert.Equal(2, Scene.User.UserCurrentSettingWaveNum);
        Assert.Equal(10, wave.UnitInventoryGrid.transform.childCount);
        Assert.Equal("0 / 40", wave.CostViewer.text);
        Assert.Equal(2, PlayerPrefs.GetInt("LAST_SET_WAVE"));
    }

    // The example player's units are "player-0001" + 1..10; deck 0 holds 1 (Defender LV5, also in deck 1) and 7 (Meteor).
    static yUnitIcon Inv(string uniqueNum)
    {
        // Returns the inventory icon whose unit number ends in uniqueNum; for example "10" matches
        // "player-000110". Null means the unit is not in the grid, either because it sits in the
        // shown deck or because it is gone.
        foreach (Transform t in Scene.Wave.UnitInventoryGrid.transform)
            if (t.GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum == "player-0001" + uniqueNum) return t.GetComponent<yUnitIcon>();
        return null;
    }

    /// <summary>
    /// One placement: select the inventory icon, choose Use in its submenu, click the socket, then
    /// step one frame.
    /// </summary>
    static void Place(string uniqueNum, int socket)
    {
        Inv(uniqueNum).MenuClick();
        Host.Send("IconSubMenu", "OnUse");
        Host.Send("Socet" + socket, "OnAddWaveDeck");
        PlayerLoop.Step();
    }

    static void Click(string path, string method)
    {
        Host.Send(path, method);
        PlayerLoop.Step();
    }

    /// <summary>
    /// Slot reads the live deck in memory, while SavedSlot parses the copy written to yPlayerPrefs,
    /// so a test checking both sees whether a change was also saved. An empty slot reads
    /// "NoNumber".
    /// </summary>
    static string Slot(int deck, int slot) { return Scene.User.UserWaveDeckList.WaveDeckAll[deck].WaveList[slot].Monster.MonsterUniqueNum; }

    static string SavedSlot(int deck, int slot)
    {
        WaveDeckList saved = JsonMapper.ToObject<WaveDeckList>(yPlayerPrefs.GetString("ChangeDeck", "fendenor_playerprefs_battleking"));
        return saved.WaveDeckAll[deck].WaveList[slot].Monster.MonsterUniqueNum;
    }

    /// <summary>
    /// Reads the current notice text, then closes every open common notice with ClickOk and steps a
    /// frame before returning the text.
    /// </summary>
    static string TakeNotice()
    {
        string text = Scene.Notice();
        foreach (PopupCommonNotice popup in Object.FindObjectsOfType<PopupCommonNotice>()) popup.ClickOk();
        PlayerLoop.Step();
        return text;
    }

    /// <summary>
    /// The GameObject of the icon in socket n, or null when the socket is empty.
    /// </summary>
    static GameObject Socket(int n) { return Scene.Wave.UnitSocetList[n].GetComponent<UnitSocat>().UnitIcon; }

    /// <summary>
    /// Costs traced here: the starting 9 is the Defender's 3 plus the Meteor's 6. The Dragon adds
    /// 10 to make 19, the FireMage adds 7 to make 26, and removing the Defender takes off 3 to
    /// leave 23.
    /// </summary>
    [Fact]
    public void UnitsArePlacedMovedSwappedRemovedAndSaved()
    {
        Scene.Start();
        yWaveSettingMenu wave = Scene.Wave;
        Assert.Equal("9 / 40", wave.CostViewer.text);

        // The submenu offers only its icon's actions: a deck unit is not used again, an inventory unit not removed.
        Click("Socet0/Defender", "MenuClick");
        // Use on a unit that is already in the deck leaves the sockets unready, here socket 9, so
        // nothing can be placed from it.
        Click("IconSubMenu", "OnUse");
        Assert.False(wave.UnitSocetList[9].GetComponent<UnitSocat>().IsInputReady);
        Inv("9").MenuClick();
        // Remove on an inventory unit changes nothing: the cost stays at 9 and unit 9 stays in the
        // grid.
        Click("IconSubMenu", "OnRemove");
        Assert.Equal("9 / 40", wave.CostViewer.text);
        Assert.NotNull(Inv("9"));
        // Unit 5 is in another deck, so its first in-deck ticker shows the ui_icon_eb sprite; unit
        // 9 is in no deck, so its ticker is hidden.
        Assert.Equal("ui_icon_eb", Inv("5").IndeckTicker1.GetComponent<UISprite>().spriteName);
        Assert.False(Inv("9").IndeckTicker1.activeSelf);

        // The Dragon costs 10, so 9 + 10 = 19. Placing it also removes its inventory icon and
        // saves slot 2 as "player-0001" + "9".
        Place("9", 2);
        Assert.Equal("19 / 40", wave.CostViewer.text);
        Assert.Equal("Dragon", Socket(2).name);
        Assert.Null(Inv("9"));
        Assert.Equal("player-00019", SavedSlot(0, 2));

        // Move socket 0 to the empty socket 9, then swap it with the Dragon in socket 2.
        Click("Socet0/Defender", "MenuClick");
        Click("IconSubMenu", "OnMove");
        Click("Socet9", "OnAddWaveDeck");
        // Moving a unit into an empty socket leaves its old socket empty, shown in memory as
        // "NoNumber".
        Assert.Null(Socket(0));
        Assert.Equal("NoNumber", Slot(0, 0));
        Click("Socet9/Defender", "MenuClick");
        Click("IconSubMenu", "OnMove");
        Click("Socet2", "OnAddWaveDeck");
        // Moving onto an occupied socket swaps the two units: the Dragon goes to socket 9 and unit
        // 1 to slot 2. The cost stays at 19 because a move only rearranges units.
        Assert.Equal("Dragon", Socket(9).name);
        Assert.Equal("player-00011", SavedSlot(0, 2));
        Assert.Equal("19 / 40", wave.CostViewer.text);

        // A move left waiting while another unit is chosen does not move the first one.
        Click("Socet2/Defender", "MenuClick");
        // This Move is left pending when the submenu closes. The next Place must still put the
        // FireMage in socket 5 and leave the Defender in socket 2.
        Click("IconSubMenu", "OnMove");
        Click("IconSubMenu", "OnClose");
        Place("8", 5);
        Assert.Equal("FireMage", Socket(5).name);
        Assert.Equal("Defender", Socket(2).name);

        Click("Socet2/Defender", "MenuClick");
        Click("IconSubMenu", "OnRemove");
        Assert.Null(Socket(2));
        // 19 + 7 for the FireMage − 3 for the Defender = 23. The Defender returns to the
        // inventory, and saved slot 2 is cleared.
        Assert.Equal("23 / 40", wave.CostViewer.text);
        Assert.NotNull(Inv("1"));
        Assert.Equal("NoNumber", SavedSlot(0, 2));

        // So does a placement left waiting: both units stay in the inventory.
        Inv("10").MenuClick();
        Click("IconSubMenu", "OnUse");
        Inv("6").MenuClick();
        Click("Socet3", "OnAddWaveDeck");
        Assert.NotNull(Inv("10"));
        Assert.NotNull(Inv("6"));
    }

    /// <summary>
    /// PossibleCost is lowered to 12, and after SetWavePVP the cost label reads the new total. A
    /// swap is checked as the current cost minus the outgoing unit plus the incoming one, and a
    /// total equal to the cap is allowed.
    /// </summary>
    [Fact]
    public void CostIsCappedAtExactlyTheTotalOnAddAndOnSwap()
    {
        Scene.Start();
        yWaveSettingMenu wave = Scene.Wave;
        Scene.User.UserDatas.PossibleCost = 12;
        Host.Send("WaveMenu", "SetWavePVP");
        Assert.Equal("9 / 12", wave.CostViewer.text);

        Place("10", 2);                       // Defender 3: 12 of 12 is allowed
        Assert.Equal("12 / 12", wave.CostViewer.text);
        Place("5", 3);                        // Archer 2: 14 is refused
        Assert.Equal(Scene.Text("OverCost"), TakeNotice());
        Assert.Null(Socket(3));
        Assert.Equal("12 / 12", wave.CostViewer.text);

        Place("6", 2);                        // Spearman 4 for the Defender 3: 13 is refused, nothing changes
        Assert.Equal("player-000110", Slot(0, 2));
        Assert.Null(Inv("10"));
        Place("5", 2);                        // Archer 2 for the Defender 3: 11
        Assert.Equal("Archer", Socket(2).name);
        // The swapped-out Defender, unit 10, goes back to the inventory.
        Assert.NotNull(Inv("10"));
        Assert.Equal("11 / 12", wave.CostViewer.text);
    }

    /// <summary>
    /// Two extra units with suffixes M and A are appended to the owned list before SetWavePVP,
    /// after which Inv finds them. A second Unique or Artifact is refused both into an empty socket
    /// and as a swap for a different unit. It is accepted only in place of a unit of the same
    /// limited grade.
    /// </summary>
    [Fact]
    public void UniqueAndArtifactLimitsHoldOnAddAndOnSwap()
    {
        Scene.Start();
        List<HaveMonster> owned = Scene.User.UserHaveMonsterList.MonsterList;
        owned.Add(new HaveMonster(5110004, 1, "D", "player-0001M"));   // a second Meteor (Unique; one is in socket 1)
        owned.Add(new HaveMonster(5110007, 1, "D", "player-0001A"));   // a second Dragon (Artifact)
        Host.Send("WaveMenu", "SetWavePVP");

        Place("M", 2);
        Assert.Equal(Scene.Text("OnlyUnique"), TakeNotice());
        Assert.Null(Socket(2));
        Place("M", 0);
        Assert.Equal(Scene.Text("OnlyUnique"), TakeNotice());
        Assert.Equal("player-00011", Slot(0, 0));
        Place("M", 1);                        // the same Unique for itself
        Assert.Equal("player-0001M", Slot(0, 1));

        Place("9", 2);
        Place("A", 3);
        Assert.Equal(Scene.Text("OnlyArtifact"), TakeNotice());
        Assert.Null(Socket(3));
        Place("A", 0);
        Assert.Equal(Scene.Text("OnlyArtifact"), TakeNotice());
        Assert.Equal("player-00011", Slot(0, 0));
        Place("A", 2);                        // an Artifact for the Artifact
        Assert.Equal("player-0001A", Slot(0, 2));
        // The replaced Dragon, unit 9, returns to the inventory.
        Assert.NotNull(Inv("9"));
    }

    /// <summary>
    /// Clicking the empty socket 9 with nothing selected adds a Timer card, stored with code
    /// UNITCODE.TIMER and saved as DungeonMonster. A second Timer in socket 8 is refused with a
    /// notice. Removing the Timer adds no inventory icon, and the Endless deck accepts no Timer at
    /// all.
    /// </summary>
    [Fact]
    public void TimerCardsAreOnePerDeckAndNoneInTheEndlessDeck()
    {
        Scene.Start();
        Click("Socet9", "OnAddWaveDeck");
        Assert.Equal("Timer", Socket(9).name);
        Assert.Equal((int)UNITCODE.TIMER, Scene.User.UserWaveDeckList.WaveDeckAll[0].WaveList[9].Monster.MonsterCode);
        Assert.Equal("DungeonMonster", SavedSlot(0, 9));
        Click("IconSubMenu", "OnInfo");
        Assert.Equal("1 sec.", Scene.Wave.SelectTimerObj.GetComponent<SelectTimer>().LabelTime.text);
        Click("SelectTimerObj", "OnClose");

        Click("Socet8", "OnAddWaveDeck");
        Assert.Equal("Timer Only One In Deck", TakeNotice());
        Assert.Null(Socket(8));

        int icons = Scene.Wave.UnitInventoryGrid.transform.childCount;
        Click("Socet9/Timer", "MenuClick");
        Click("IconSubMenu", "OnRemove");
        Assert.Null(Socket(9));
        Assert.Equal(icons, Scene.Wave.UnitInventoryGrid.transform.childCount);

        Host.Send("WaveMenu", "SetWaveEndless");
        Click("Socet9", "OnAddWaveDeck");
        Assert.Null(Socket(9));
    }

    /// <summary>
    /// Unit 1 sits in both deck 0 and deck 1. ReleaseAll from its info panel empties both slots,
    /// hides its in-deck ticker, and lowers the cost by its 3, from 9 to 6. Deck 1 keeps its other
    /// unit in slot 1, and the release button's sprite changes from plus02 to plus03.
    /// </summary>
    [Fact]
    public void ReleaseAllTakesAUnitOutOfEveryDeck()
    {
        Scene.Start();
        Click("Socet0/Defender", "MenuClick");
        Click("IconSubMenu", "OnInfo");
        SelectUseMonster panel = Scene.Wave.SelectUseMonsterObj.GetComponent<SelectUseMonster>();
        Assert.Equal("UI_BTN_plus02", panel.SpriteBtnReleaseAll.spriteName);
        Assert.Equal("LV5", panel.SelectIcon.MyLevelLabel.text);

        Click("WaveMenu", "ReleaseAll");
        Assert.Null(Socket(0));
        Assert.Equal("6 / 40", Scene.Wave.CostViewer.text);
        Assert.Equal("UI_BTN_plus03", panel.SpriteBtnReleaseAll.spriteName);
        Assert.False(Inv("1").IndeckTicker1.activeSelf);
        Assert.Equal("NoNumber", SavedSlot(0, 0));
        Assert.Equal("NoNumber", SavedSlot(1, 0));
        Assert.Equal("player-00012", SavedSlot(1, 1));
    }

    /// <summary>
    /// Lists the inventory grid in child order as name plus level, for example Defender10 for a
    /// Defender at LV10, so a whole sort order fits in one string.
    /// </summary>
    static string Order()
    {
        List<string> names = new List<string>();
        foreach (Transform t in Scene.Wave.UnitInventoryGrid.transform)
            names.Add(t.name + t.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv);
        return string.Join(" ", names);
    }

    /// <summary>
    /// Each SortRestUnits press cycles the sort from GRADE to COST to LEVEL and back to GRADE,
    /// storing each choice under LAST_SET_SORT. Level sort puts higher levels first (10, 4, 3, 2,
    /// then the LV1 units). The scene is then built again with LEVEL stored before its start frames
    /// are stepped, so the new menu opens on LEVEL in that order.
    /// </summary>
    [Fact]
    public void SortCyclesGradeCostLevelAndIsRemembered()
    {
        Scene.Start();
        Assert.Equal("Dragon1 FireMage1 Archer3 Archer2 Defender10 Defender1 Spearman4 Spearman1", Order());
        Click("WaveMenu", "SortRestUnits");
        Assert.Equal("COST", Scene.Wave.LabelSortUnit.text);
        Assert.Equal("Dragon1 FireMage1 Spearman4 Spearman1 Defender10 Defender1 Archer3 Archer2", Order());
        Click("WaveMenu", "SortRestUnits");
        Assert.Equal("Defender10 Spearman4 Archer3 Archer2 Defender1 Dragon1 FireMage1 Spearman1", Order());
        Assert.Equal((int)SORTUNIT.LEVEL, PlayerPrefs.GetInt("LAST_SET_SORT"));
        Click("WaveMenu", "SortRestUnits");
        Assert.Equal("GRADE", Scene.Wave.LabelSortUnit.text);
        Assert.Equal((int)SORTUNIT.GRADE, PlayerPrefs.GetInt("LAST_SET_SORT"));

        MenuScene.Build(System.IO.Path.Combine(System.AppContext.BaseDirectory, "player.json"));
        PlayerPrefs.SetInt("LAST_SET_SORT", (int)SORTUNIT.LEVEL);
        PlayerLoop.Step(MenuScene.StartFrames);
        Assert.Equal("LEVEL", Scene.Wave.LabelSortUnit.text);
        Assert.Equal("Defender10 Spearman4 Archer3 Archer2 Defender1 Dragon1 FireMage1 Spearman1", Order());
    }

    [Fact]
    public void UpgradeRaisesTheLevelEverywhereAndChargesOrRefuses()
    {
        Scene.Start();
        UserInfo user = Scene.User;
        PopupMonsterInfo info = Scene.Wave.PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>();
        Click("Socet0/Defender", "MenuClick");
        Click("IconSubMenu", "OnMonsterInfo");
        // For this deck unit, the info popup shows the upgrade button and hides the breakdown
        // button.
        Assert.True(info.UpgradeBtnObj.activeSelf);
        Assert.False(info.DividBtnObj.activeSelf);
        Click("IconSubMenu", "OnInfo");
        Click("SelectUseMonsterObj", "OnUpgrade");   // LV5 -> 6: 100 + 50*5 stones, 500 + 250*5 gold
        Assert.Equal(6, user.UserWaveDeckList.WaveDeckAll[1].WaveList[0].Monster.MonsterLv);
        Assert.Equal(6, user.UserHaveMonsterList.MonsterList[0].MonsterLv);
        Assert.Equal("LV6", Socket(0).GetComponent<yUnitIcon>().MyLevelLabel.text);
        // 20000 − 350 = 19650 stones and 50000 − 1750 = 48250 gold. The new level shows in deck 1
        // and in the owned list, not only in the socket.
        Assert.Equal(19650, user.UserHaveProperty.UserSoulStone);
        Assert.Equal("48250", Scene.Wave.LabelGold.text);
        SelectUseIcon panel = Scene.Wave.SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon;
        // The panel now shows the next cost: 500 + 250*6 = 2000 gold.
        Assert.Equal("2000", panel.LabelUpGold.text);
        Assert.True(Scene.Wave.UnitUpgradeEff != null);
        PlayerLoop.Step(61);
        Assert.True(Scene.Wave.UnitUpgradeEff == null);   // destroyed

        Click("Socet0/Defender", "MenuClick");
        Click("IconSubMenu", "OnMonsterInfo");
        Click("PopupMonsterInfoObj", "OnUpgrade");         // the info popup's button, LV6 -> 7
        Assert.Equal(7, user.UserHaveMonsterList.MonsterList[0].MonsterLv);
        // At LV7 the popup shows the cost of LV7 to 8: 100 + 50*7 = 450 stones and 500 + 250*7 =
        // 2250 gold.
        Assert.Equal("Use SoulStone : 450\n Use Gold : 2250", info.LabelUseSoulStone.text);

        // 2249 gold is one short of the 2250 needed. The popup hides its upgrade button, and the
        // panel's Upgrade answers NotEnough with the level kept at 7.
        user.UserHaveProperty.UserGold = 2249;
        Click("Socet0/Defender", "MenuClick");
        Click("IconSubMenu", "OnMonsterInfo");
        Assert.False(info.UpgradeBtnObj.activeSelf);
        Click("SelectUseMonsterObj", "OnUpgrade");
        Assert.Equal(Scene.Text("NotEnough"), TakeNotice());
        Assert.Equal(7, user.UserHaveMonsterList.MonsterList[0].MonsterLv);

        user.UserHaveProperty.UserGold = 50000;
        // At LV30 the upgrade button is hidden, and Upgrade answers MaxLevel without changing the
        // level.
        Inv("10").HaveMonsterData.MonsterLv = 30;
        Inv("10").MenuClick();
        Click("IconSubMenu", "OnMonsterInfo");
        Assert.False(info.UpgradeBtnObj.activeSelf);
        Click("IconSubMenu", "OnInfo");
        Click("SelectUseMonsterObj", "OnUpgrade");
        Assert.Equal(Scene.Text("MaxLevel"), TakeNotice());
        Assert.Equal(30, Inv("10").HaveMonsterData.MonsterLv);
    }

    /// <summary>
    /// Seeding Random with 3 makes the granted amount repeat. DivideReady with nothing picked
    /// leaves the mode, and a unit picked twice is dropped. ClickNo clears both the marks and the
    /// list. Units 8 and 6 offer 350 ~ 700 stones; ClickYes grants an amount in that range, removes
    /// both units (10 down to 8) and updates the hero count label.
    /// </summary>
    [Fact]
    public void BreakdownPicksAskThenCancelOrGrantSoulStones()
    {
        Scene.Start();
        Random.InitState(3);
        yWaveSettingMenu wave = Scene.Wave;
        Click("WaveMenu", "DivideReady");
        Click("WaveMenu", "DivideReady");            // nothing picked: leaves the mode
        Assert.False(wave.IsDecomposition);

        Click("WaveMenu", "DivideReady");
        Inv("8").MenuClick();
        Inv("6").MenuClick();
        Inv("5").MenuClick();
        Inv("5").MenuClick();                        // picked again: dropped
        Assert.Equal(2, wave.DivideUnitIconList.Count);
        Assert.False(Inv("5").MyDecomp.activeSelf);
        Click("WaveMenu", "DivideReady");
        PopupDecomposition ask = Object.FindObjectOfType<PopupDecomposition>();
        Assert.Equal("350 ~ 700", ask.LabelSoulStoneNum.text);
        Assert.StartsWith(Scene.Text("DividHighGrade"), ask.LabelDescript.text);
        Click("PopupDecomposition", "ClickNo");
        Assert.False(wave.IsDecomposition);
        Assert.False(Inv("8").MyDecomp.activeSelf);
        Assert.Empty(wave.DivideUnitIconList);

        Click("WaveMenu", "DivideReady");
        Inv("8").MenuClick();
        Inv("6").MenuClick();
        Click("WaveMenu", "DivideReady");
        Click("PopupDecomposition", "ClickYes");
        int got = Scene.User.UserHaveProperty.UserSoulStone - 20000;
        Assert.InRange(got, 350, 700);
        Assert.Equal(string.Format(Scene.Text("PopGetSoulStone"), got), TakeNotice());
        Assert.Null(Inv("8"));
        Assert.Equal(8, Scene.User.UserHaveMonsterList.MonsterList.Count);
        Assert.Equal("8", wave.LabelHeroCount.text);
    }

    /// <summary>
    /// Unit 5 sits in the Endless deck, so its breakdown is refused. The Dragon, unit 9, reached
    /// here by its grid path, is broken down from the info popup at once without a question, yields
    /// 1500 to 3000 stones, and closes the popup.
    /// </summary>
    [Fact]
    public void InfoBreakdownRefusesDeckUnitsAndGrantsTheGradeYield()
    {
        Scene.Start();
        Random.InitState(5);
        Inv("5").MenuClick();                         // Archer, in the Endless deck
        Click("IconSubMenu", "OnMonsterInfo");
        Click("PopupMonsterInfoObj", "OnDivide");
        Assert.Equal(Scene.Text("NotDecomposition"), TakeNotice());
        Assert.NotNull(Inv("5"));

        Click("UnitInventoryGrid/Dragon", "MenuClick");
        Click("IconSubMenu", "OnMonsterInfo");
        Click("PopupMonsterInfoObj", "OnDivide");
        Assert.Null(Inv("9"));
        Assert.InRange(Scene.User.UserHaveProperty.UserSoulStone - 20000, 1500, 3000);
        Assert.False(Scene.Wave.PopupMonsterInfoObj.activeSelf);
    }

    /// <summary>
    /// Runs on the Dungeon deck, where unit 1 is marked by its second ticker. Starting with no
    /// grade chosen gives a notice, and a non-Normal unit is refused for a Normal compound. Taking
    /// back the unit in slot Normal1 moves the next one into its place. With both flexible values
    /// at 100, units 1, 3, 4, 5 and 6 make a Unique, and Uniques 7, 8 and 11 make a Dragon.
    /// </summary>
    [Fact]
    public void CompoundTakesFiveNormalsOrThreeUniquesAndRollsTheGrade()
    {
        Scene.Start();
        Random.InitState(11);
        yWaveSettingMenu wave = Scene.Wave;
        UserInfo user = Scene.User;
        Host.Send("WaveMenu", "SetWaveDungeon");
        Assert.Equal("ui_icon_eb", Inv("1").IndeckTicker2.GetComponent<UISprite>().spriteName);
        Click("WaveMenu", "CompoundSelectMonster");
        Click("WaveMenu", "ClickBtnStartCompound");
        Assert.Equal(Scene.Text("Pop Coise grade"), TakeNotice());

        Click("WaveMenu", "ClickBtnCompoundNormal");
        Inv("9").MenuClick();
        Assert.Equal(Scene.Text("Select Normal"), TakeNotice());
        foreach (string n in new[] { "1", "2", "3", "4" }) Inv(n).MenuClick();
        Click("CompoundNormalList/Normal1/Archer", "MenuClick");   // taken back: the rest close up
        Assert.False(Inv("2").IsSelectCompound);
        Assert.Equal("Spearman", wave.CompoundNormalList[1].transform.GetChild(0).name);
        Click("WaveMenu", "ClickBtnStartCompound");
        Assert.Equal(Scene.Text("Pop Choise 5 Normal"), TakeNotice());

        // Every Normal compound becomes Unique, every Unique compound Artifact.
        jAssetBundleMng.MngFlexibleValueData.Get(1000001).FlexibleValue = 100;
        jAssetBundleMng.MngFlexibleValueData.Get(1000002).FlexibleValue = 100;
        Inv("5").MenuClick();
        Inv("6").MenuClick();
        Click("WaveMenu", "ClickBtnStartCompound");
        // After 140 frames all ten units are still owned. Twenty more frames finish the server
        // step, leaving 10 − 5 + 1 = 6 units, the new one numbered "player-0001" + "11".
        PlayerLoop.Step(140);
        Assert.Equal(10, user.UserHaveMonsterList.MonsterList.Count);
        PlayerLoop.Step(20);
        Assert.False(wave.IsCompoundStart);
        Assert.Equal(UserInfo.SERVERSTATE.DONE, user.ServerState);
        Assert.Equal(6, user.UserHaveMonsterList.MonsterList.Count);
        HaveMonster made = user.UserHaveMonsterList.MonsterList[5];
        Assert.Equal("player-000111", made.MonsterUniqueNum);
        Assert.Equal("Unique", jAssetBundleMng.MngMonsterData.Get(made.MonsterCode).Grade);
        Assert.NotNull(Inv("11"));
        Assert.True(wave.NewCompoundMonsterObj.activeSelf);

        Click("WaveMenu", "ClickBtnCompoundUnique");
        foreach (string n in new[] { "7", "8", "11" }) Inv(n).MenuClick();
        Click("WaveMenu", "ClickBtnStartCompound");
        // 6 − 3 + 1 = 4 units, with the new Dragon last at index 3.
        PlayerLoop.Step(160);
        Assert.Equal(4, user.UserHaveMonsterList.MonsterList.Count);
        Assert.Equal((int)UNITCODE.DRAGON, user.UserHaveMonsterList.MonsterList[3].MonsterCode);
    }
}
