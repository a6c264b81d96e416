/*
 * Drives a deck-editing screen. It builds unit icons for the selected wave deck (index 0, 1 or 2
 * of User.UserWaveDeckList.WaveDeckAll) in UnitSocetList, and places the user's other monsters in
 * UnitInventoryGrid, while keeping the deck within a cost budget. Update waits for every
 * asset-bundle table to load, then calls CreateWave once; the wave tab methods later rebuild
 * through SetWave, which calls WaveClear and then CreateWave. Deck edits go into the shared User
 * object, and most also write a serialized copy to player prefs. The same component runs
 * decomposition into soul stones, level upgrades, rank-up through an emperor card game, and
 * compounding five Normal or three Unique monsters into a new one. Server saves pass success
 * callbacks that call User.ChangeServerState(2) when the save ends, and the IsDecomposition,
 * IsCompound and IsCompoundStart flags keep these modes from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every icon this class creates gets MyManager set to this instance. Most methods read User, which
/// is assigned in Start, so nothing below that touches User works before Start has run.
/// </summary>
public class yWaveSettingMenu : MonoBehaviour
{
    /// <summary>
    /// Submenu handed to every created icon as MyMenu. Socket moves and removals clear its MyIcon
    /// so that no stale selection remains.
    /// </summary>
    public yIconSubMenu IconSubMenu;
    /// <summary>
    /// Parent of the inventory icons. Its onCustomSort comparer is picked in Start and
    /// SortRestUnits, and each Reposition call re-applies it.
    /// </summary>
    public UIGrid UnitInventoryGrid;
    /// <summary>
    /// The index into this array is used as the socket number: CreateWave places icons under
    /// UnitSocetList[DeckNum], while the edit methods index both this array and WaveList with the
    /// same socetNum. The two lists must therefore line up one to one.
    /// </summary>
    public GameObject[] UnitSocetList;

    /// <summary>
    /// Source socket of a pending move. A value of -1 means no move is pending. ChangeToList reads
    /// it as the socket the icon comes from and resets it to -1 on every path, as does
    /// OnRemoveWave.
    /// </summary>
    public int InputMoveSocetNum = -1;

    /// <summary>
    /// The monster that is about to be placed, as set by OnWaveInputState. AddToList reads its Cost
    /// and Grade, and checks them against the budget and the deck rules.
    /// </summary>
    public MonsterData InputData;
    /// <summary>
    /// The owned record that goes with InputData. OpenMonsterInfoPopup also overwrites it, and
    /// DivideMonster, UpradeMonster and ReleaseAll work on whichever record it holds at that
    /// moment.
    /// </summary>
    public HaveMonster InputHaveMonData;

    /// <summary>
    /// The inventory icon that RemoveRestUnits and WaveClear destroy. UpradeMonster and
    /// RankUpComplete read its yUnitIcon to refresh labels, so it has to point at the icon of the
    /// monster currently selected.
    /// </summary>
    public GameObject InputGameObj;

    public UISprite SpriteIAC;
    public UILabel CostViewer;
    public yTopmenuPostion TopMenu;

    public UISprite SpriteMenuBtn;

    /// <summary>
    /// Owned monsters that are not placed in the current deck. CreateWave refills it from the owned
    /// list, and AddRestUnits and RemoveRestUnits keep it in step with the grid icons.
    /// </summary>
    public List<HaveMonster> RestMonsterList = new List<HaveMonster>();

    /// <summary>
    /// Set by SetTotalCost from User.UserDatas.PossibleCost through InitWaveCost.
    /// </summary>
    public int TotalCost = 0; // Each Wave Max Cost
    /// <summary>
    /// Sum of the MonsterData costs of the current deck's entries. It is recomputed in SetTotalCost
    /// and changed step by step by UpdateAddCost and UpdateSubCost.
    /// </summary>
    public int CurrentCost = 0;

    int IconUniqueNumber = 0;

    /// <summary>
    /// Each read returns the current number and then increments it, so the first icon gets 0, the
    /// next 1, and so on. Nothing in this class resets the counter, so rebuilding a wave keeps
    /// counting upward.
    /// </summary>
    public int ICONNUMBER
    {
        get
        {
            return IconUniqueNumber++;
        }
    }

    /// <summary>
    /// Stores the budget and rebuilds CurrentCost from scratch by adding the MonsterData cost of
    /// every WaveList entry, placeholders and timers included. For example, entries costing 3, 0
    /// and 5 give CurrentCost 8. The label is only refreshed while IsFocus is true.
    /// </summary>
    public void SetTotalCost(int cost)
    {
        TotalCost = cost;

        int stackCost = 0;

        for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
        {
            stackCost += jAssetBundleMng.MngMonsterData.Get(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode).Cost;
        }

        CurrentCost = stackCost;

        if (IsFocus == true)
        {
            OnChangeCostViewer();
        }
    }

    public void OnChangeCostViewer()
    {
        // Shows the cost as "used / budget", for example "8 / 20".
        CostViewer.text = CurrentCost.ToString() + " / " + TotalCost.ToString();
    }

    /// <summary>
    /// Accepts the addition only if the total stays within the budget; an exact fit counts. For
    /// example, with CurrentCost 15 and TotalCost 20, a cost of 5 gives 20 and is accepted, while a
    /// cost of 6 returns false and leaves CurrentCost and the label unchanged. Unlike SetTotalCost,
    /// it refreshes the label whatever IsFocus is.
    /// </summary>
    public bool UpdateAddCost(int cost)
    {
        if ((cost + CurrentCost) <= TotalCost)
        {
            CurrentCost += cost;

            OnChangeCostViewer();

            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Keeps CurrentCost from going below zero. For example, with CurrentCost 3, subtracting 4
    /// returns false and changes nothing. The callers in this class do not check the returned
    /// value.
    /// </summary>
    public bool UpdateSubCost(int cost)
    {
        if ((CurrentCost - cost) >= 0)
        {
            CurrentCost -= cost;

            OnChangeCostViewer();

            return true;
        }
        else
        {
            return false;
        }
    }

    #region // WaveSetting Func

    public UserInfo User;
    public AWSDynamoDB Awsddb;

    public bool isTest;

    /// <summary>
    /// Update moves through these states in order, one step per condition: DATALOAD until the data
    /// is loaded, WAIT for one second of game time, START to build the wave once, and PlAY, where
    /// Update does nothing further.
    /// </summary>
    public enum WAVESETTINGSTATE { DATALOAD = 0, WAIT, START, PlAY }
    public WAVESETTINGSTATE MyState = WAVESETTINGSTATE.DATALOAD;

    public GameObject RestIconScrollObj;
    public UIDragScrollView WaveScrollObj;

    public GameObject InputObj;

    public GameObject SelectUseMonsterObj;
    public GameObject SelectTimerObj;

    public UILabel LabelGold;
    public UILabel LabelDiamond;
    public UILabel LabelSoulStone;

    public GameObject PopupMonsterInfoObj;

    public MonsterData MonsterInfoData;

    /// <summary>
    /// Game time spent in the WAIT state. It is only added to there, and it is not reset.
    /// </summary>
    float MyStackTime = 0f;

    // 팝업몬스터 분해
    public InventorySettingMenu InventoryMenu;
    /// <summary>
    /// While false, SetTotalCost updates the numbers without refreshing CostViewer.
    /// </summary>
    public bool IsFocus = false;
    /// <summary>
    /// True while inventory icons are being picked for decomposition. CompoundSelectMonster returns
    /// early while it is set, so the two modes cannot run at once.
    /// </summary>
    public bool IsDecomposition = false;
    /// <summary>
    /// True while the compound panel is open. DivideReady returns early while it is set.
    /// </summary>
    public bool IsCompound = false;
    public UISprite SpriteBtnDecomp;
    public GameObject DecompBackObj;

    /// <summary>
    /// Icons marked for decomposition. DivideSelectMonster destroys them and empties the list;
    /// DivideCancle unmarks them and empties the list without destroying anything.
    /// </summary>
    public List<GameObject> DivideUnitIconList = new List<GameObject>();

    /// <summary>
    /// Pulls the shared user and database objects from the DB singleton before anything else runs,
    /// because every later method goes through User. It then restores the last chosen wave and sort
    /// order from player prefs.
    /// </summary>
    void Start()
    {
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;

        // GetInt without a default returns 0 when the key is missing, so a first run starts on
        // deck 0. SetWave writes this key whenever the tab changes.
        User.UserCurrentSettingWaveNum = PlayerPrefs.GetInt("LAST_SET_WAVE");

        // Defaults to the grade sort. Any stored value other than GRADE or COST selects the level
        // sort; SortRestUnits writes the same SORTUNIT values to this key.
        CurrentUnitSort = PlayerPrefs.GetInt("LAST_SET_SORT", (int)SORTUNIT.GRADE);

        if(CurrentUnitSort == (int)SORTUNIT.GRADE)
        {
            LabelSortUnit.text = "GRADE";
            UnitInventoryGrid.onCustomSort = SortRestUnitsByGrade;
        }
        else if(CurrentUnitSort == (int)SORTUNIT.COST)
        {
            LabelSortUnit.text = "COST";
            UnitInventoryGrid.onCustomSort = SortRestUnitsByCost;
        }
        else
        {
            LabelSortUnit.text = "LEVEL";
            UnitInventoryGrid.onCustomSort = SortRestUnitsByLevel;
        }

        // In test mode the user identity is filled with fixed values, and the asset-bundle manager
        // is initialised here, because the DATALOAD state in Update waits for its tables.
        if (isTest == true)
        {
            User.UserDatas.GoogleID = "GoodMan";
            User.UserGoogleName = "TestPlayerName";
            User.UserGoogleAccount = "test.account@mail.example";

            jAssetBundleMng.Instance.Init();
        }

        SOUND.Instance.PlayBGM(MenuBGM, true);

        Debug.Log(yGameUtil.Instance.WINDOW_SIZE);
    }

    #region // Unit

    /// <summary>
    /// Builds one inventory icon for each entry in RestMonsterList. It does not change the list,
    /// because CreateWave has already filled it. Owner -1 marks an icon that is not in a socket,
    /// and MenuType USE gives it the place-into-deck menu. A single Reposition after the loop sorts
    /// and lays out all the new children at once.
    /// </summary>
    void CreateRestUnits()
    {
        for (int i = 0; i < RestMonsterList.Count; ++i)
        {
            HaveMonster data = RestMonsterList[i];

            MonsterData monData = jAssetBundleMng.MngMonsterData.Get(data.MonsterCode);

            // The prefab is loaded from Resources for each icon. The same prefab path is used for
            // socket icons and for compound slot icons.
            GameObject manageObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
            yUnitIcon unitData = manageObj.GetComponent<yUnitIcon>();

            unitData.MyMenu = IconSubMenu;

            unitData.Number = ICONNUMBER;
            unitData.Owner = -1;

            unitData.MyManager = this;
            unitData.MyData = monData;
            unitData.HaveMonsterData = data;
            unitData.MenuType = yIconSubMenu.SUBMENUTYPE.USE;

            manageObj.transform.parent = UnitInventoryGrid.transform;
            manageObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);

            unitData.MyIcon.spriteName = monData.MonsterImgName + "_icon";
            manageObj.name = COMMON.UnitCodeToName((UNITCODE)data.MonsterCode);
            unitData.MyNameLabel.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE)data.MonsterCode);
            unitData.MyLevelLabel.text = "LV" + data.MonsterLv.ToString();
            unitData.MyRankLabel.text = data.MonsterRank;

            // Ranks S, SS and SSS get a green label color; any other rank keeps the prefab's
            // color.
            if (data.MonsterRank == "S" || data.MonsterRank == "SS" || data.MonsterRank == "SSS")
                unitData.MyRankLabel.color = new Color(0.38f, 1f, 0f);

            unitData.MyRankSprite.spriteName = COMMON.RankImgName(data.MonsterRank);

            unitData.MyCostLabel.text = monData.Cost.ToString();

            // Adds the small markers that show whether this monster also sits in one of the other
            // two decks.
            ShowInOtherDeck(unitData);
        }

        // Reset Grid
        UnitInventoryGrid.Reposition();
    }

    /// <summary>
    /// Builds a single inventory icon the same way CreateRestUnits does, then appends the record to
    /// RestMonsterList so that the list and the grid stay in step. It is used when a monster leaves
    /// a socket and when compounding creates a new monster.
    /// </summary>
    public void AddRestUnits(HaveMonster data)
    {
        MonsterData monData = jAssetBundleMng.MngMonsterData.Get(data.MonsterCode);

        GameObject manageObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
        yUnitIcon unitData = manageObj.GetComponent<yUnitIcon>();

        unitData.MyMenu = IconSubMenu;

        unitData.Number = ICONNUMBER;
        unitData.Owner = -1;

        unitData.MyManager = this;
        unitData.MyData = monData;
        unitData.HaveMonsterData = data;
        unitData.MenuType = yIconSubMenu.SUBMENUTYPE.USE;

        manageObj.transform.parent = UnitInventoryGrid.transform;
        manageObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);

        unitData.MyIcon.spriteName = monData.MonsterImgName + "_icon";
        manageObj.name = COMMON.UnitCodeToName((UNITCODE)data.MonsterCode);
        unitData.MyNameLabel.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE)data.MonsterCode);
        unitData.MyLevelLabel.text = "LV" + data.MonsterLv.ToString();
        unitData.MyRankLabel.text = data.MonsterRank;

        if (data.MonsterRank == "S" || data.MonsterRank == "SS" || data.MonsterRank == "SSS")
            unitData.MyRankLabel.color = new Color(0.38f, 1f, 0f);

        unitData.MyRankSprite.spriteName = COMMON.RankImgName(data.MonsterRank);

        unitData.MyCostLabel.text = monData.Cost.ToString();

        // CreateRestUnits leaves this flag as the prefab has it; here it is set to false
        // explicitly.
        unitData.IsCurrentInDeck = false;

        ShowInOtherDeck(unitData);

        RestMonsterList.Add(data);

        // Reset Grid
        UnitInventoryGrid.Reposition();
    }

    /// <summary>
    /// Removes an inventory entry, but the icon destroyed is InputGameObj, not one looked up from
    /// data. Callers must therefore have InputGameObj pointing at that monster's grid icon.
    /// List.Remove drops only the first matching entry and does nothing if the entry is absent.
    /// DestroyImmediate is used because Destroy is deferred to the end of the frame, and the
    /// Reposition that follows would still lay out the old child.
    /// </summary>
    public void RemoveRestUnits(HaveMonster data)
    {
        DestroyImmediate(InputGameObj);

        RestMonsterList.Remove(data);

        // Reset Grid
        UnitInventoryGrid.Reposition();
    }

    /// <summary>
    /// Sets or clears the monster waiting to be placed. It switches every socket's input-ready
    /// state through OnInputSocet. With bState true it opens the timer panel or the monster panel
    /// and locks the inventory and wave scrolling; with bState false it closes both panels and
    /// restores scrolling. Callers that pass null data also pass false for both flags.
    /// </summary>
    public void OnWaveInputState(MonsterData data, HaveMonster haveMon, bool isInput, bool bState)
    {
        InputData = data;
        InputHaveMonData = haveMon;

        MonsterInfoData = data;

        // 타겟입력 상태로 진행
        OnInputSocet(isInput);

        if (bState == true)
        {
            RestIconScrollObj.SetActive(false);
            WaveScrollObj.enabled = false;
            InputObj.SetActive(false);

            // The MonsterData name "Timer" selects the timer panel. When a panel opens, the other
            // one is switched off if it is active, so at most one of the two stays visible.
            if (data.MonsterName == "Timer")
            {
                SelectTimerObj.SetActive(true);

                if (InputData != null)
                {
                    if (SelectUseMonsterObj.GetActive())
                        SelectUseMonsterObj.SetActive(false);

                    SelectTimerObj.GetComponent<SelectTimer>().SelectTimerSet(InputData, haveMon);

                }
            }
            else
            {
                SelectUseMonsterObj.SetActive(true);

                if (InputData != null)
                {
                    if (SelectTimerObj.GetActive())
                        SelectTimerObj.SetActive(false);

                    SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectMonsterIconSet(InputData, haveMon);
                }
            }
        }
        else
        {
            SelectUseMonsterObj.SetActive(false);
            SelectTimerObj.SetActive(false);
            RestIconScrollObj.SetActive(true);
            WaveScrollObj.enabled = true;
            InputObj.SetActive(false);
        }
    }

    /// <summary>
    /// Tells every socket whether it accepts a drop and shows the deck highlight effect to match,
    /// so the sockets and the effect always agree.
    /// </summary>
    public void OnInputSocet(bool isOn)
    {
        for (int i = 0; i < UnitSocetList.Length; ++i)
        {
            UnitSocetList[i].GetComponent<UnitSocat>().OnInputReady(isOn);
        }

        if (isOn == true)
        {
            DeckInputEffObj.SetActive(true);
        }
        else
        {
            DeckInputEffObj.SetActive(false);
        }
        

    }

    /// <summary>
    /// Empties one socket of the current deck. It subtracts the icon's cost, returns the monster to
    /// the inventory unless it is a timer (timers are not owned monsters and never enter
    /// RestMonsterList), destroys the icon, shows the socket's add button, and clears any pending
    /// move or input.
    /// </summary>
    public void OnRemoveWave(int wave, int socetNum)
    {
        UnitSocat target = UnitSocetList[socetNum].GetComponent<UnitSocat>();

        UpdateSubCost(target.UnitIcon.GetComponent<yUnitIcon>().MyData.Cost);

        if (target.UnitIcon.GetComponent<yUnitIcon>().MyData.MonsterName != "Timer")
            AddRestUnits(target.UnitIcon.GetComponent<yUnitIcon>().HaveMonsterData);

        Destroy(target.UnitIcon);

        target.UnitIcon = null;
        target.IsBlank = true;
        target.BtnSocet.SetActive(true);

        IconSubMenu.MyIcon = null;
        InputMoveSocetNum = -1;

        // 인풋 모니터를 끈다.
        OnWaveInputState(null, null, false, false);

        // Writes the same placeholder record that ChangeToList and ReleaseAll use for an empty
        // slot. DeckNum is rewritten so that the slot still maps to this socket when CreateWave
        // rebuilds the deck.
        User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = new HaveMonster(5110000, 0, "M", "NoNumber");
        User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].DeckNum = socetNum;

        // ReleaseAll raises IsReleaseAll while it removes a monster, then writes the prefs once
        // itself, so the write here is skipped during that call.
        if (IsReleaseAll == false)
        {
            yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

            PlayerPrefs.SetString("ChangeDeckExist", "OK");
        }
    }

    /// <summary>
    /// Rebuilds the current deck view from User data. IsAbleWaveDeckChange is lowered for the whole
    /// build so that the wave tab methods ignore taps until it finishes. The steps are: copy the
    /// owned list into RestMonsterList; place an icon for each non-blank WaveList entry and remove
    /// that monster from RestMonsterList; compute costs; then build the inventory from what is
    /// left. Costs have to be computed after the sockets and before CreateRestUnits, because
    /// SetTotalCost reads WaveList.
    /// </summary>
    public void CreateWave()
    {
        IsAbleWaveDeckChange = false;

        LabelGold.text = User.UserHaveProperty.UserGold.ToString();
        LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
        LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

        RestMonsterList = COMMON.CopyList<HaveMonster>(User.UserHaveMonsterList.MonsterList);

        Debug.Log(" ########################## Current Setting Wave Num = " + User.UserCurrentSettingWaveNum + " , " + User.UserWaveDeckList.WaveDeckAll.Count);

        // Entries whose MonsterData name is "Blank" only mark their socket empty and show its add
        // button. Every other entry gets an icon whose Owner is the list index i and which is
        // placed under socket DeckNum.
        for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
        {
            
            DeckMonster data = User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i];

            MonsterData monData = jAssetBundleMng.MngMonsterData.Get(data.Monster.MonsterCode);

            if (monData.MonsterName == "Blank")
            {
                UnitSocetList[data.DeckNum].GetComponent<UnitSocat>().IsBlank = true;
                UnitSocetList[data.DeckNum].GetComponent<UnitSocat>().BtnSocet.SetActive(true);

                continue;
            }

            GameObject manageObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;

            yUnitIcon unitData = manageObj.GetComponent<yUnitIcon>();
            unitData.MyMenu = IconSubMenu;

            unitData.Number = ICONNUMBER;
            unitData.Owner = i;

            unitData.MyManager = this.gameObject.GetComponent<yWaveSettingMenu>();
            unitData.MyData = monData;
            unitData.HaveMonsterData = data.Monster;
            unitData.MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

            manageObj.transform.parent = UnitSocetList[data.DeckNum].transform;
            manageObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            // Every socket icon in this class uses this local position, including icons moved by
            // ChangeToList, so that they sit the same way in every socket.
            manageObj.transform.localPosition = new Vector3(-76f, 124f, 0f);

            // Timer cards reuse the unit icon prefab with a custom look: the rank label and grade
            // are hidden, the level label shows the stored MonsterLv as a large number, and the
            // cost label reads "sec." instead of a cost.
            if (monData.MonsterName == "Timer")
            {
                unitData.MyIcon.spriteName = "Delaytime_card";
                manageObj.name = monData.MonsterName;
                unitData.MyNameLabel.text = "DelayTime";

                unitData.MyRankLabel.enabled = false;
                unitData.MyCostLabel.text = "sec.";
                unitData.MyCostLabel.color = new Color(0.03f, 1f, 0f);
                unitData.MyCostLabel.fontSize = 18;
                unitData.MyCostLabel.transform.localPosition = new Vector3(71f, -92f, 0f);

                unitData.MyLevelLabel.text = data.Monster.MonsterLv.ToString();
                unitData.MyLevelLabel.color = new Color(0.03f, 1f, 0f);
                unitData.MyLevelLabel.pivot = UIWidget.Pivot.Center;
                unitData.MyLevelLabel.fontSize = 42;
                unitData.MyLevelLabel.transform.localPosition = new Vector3(68f, -60f, 0f);


                unitData.MyGrade.enabled = false;
            }
            else
            {
                unitData.MyIcon.spriteName = monData.MonsterImgName + "_icon";
                manageObj.name = COMMON.UnitCodeToName((UNITCODE)data.Monster.MonsterCode);
                unitData.MyNameLabel.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE)data.Monster.MonsterCode);
                unitData.MyLevelLabel.text = "LV" + data.Monster.MonsterLv.ToString();
                unitData.MyRankLabel.text = data.Monster.MonsterRank;

                if (data.Monster.MonsterRank == "S" || data.Monster.MonsterRank == "SS" || data.Monster.MonsterRank == "SSS")
                    unitData.MyRankLabel.color = new Color(0.38f, 1f, 0f);

                unitData.MyRankSprite.spriteName = COMMON.RankImgName(data.Monster.MonsterRank);

                unitData.MyCostLabel.text = monData.Cost.ToString();
            }

            unitData.IsCurrentInDeck = true;

            UnitSocetList[data.DeckNum].GetComponent<UnitSocat>().UnitIcon = manageObj;

            // Timers are not owned, so there is nothing to remove from the inventory for them.
            if (monData.MonsterName != "Timer")
            {
                // FindRestMonster also copies the deck's level and rank into the owned record when
                // they differ. It returns -1 when the deck monster is not in RestMonsterList, and
                // in that case nothing is removed.
                int restIndex = FindRestMonster(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster);
                if (restIndex != -1)
                    RestMonsterList.Remove(RestMonsterList[restIndex]);
            }
                
        }

        InitWaveCost();

        // 나머지 몬스터.
        CreateRestUnits();

        IsAbleWaveDeckChange = true;
    }

    /// <summary>
    /// Puts a new timer card, level 1, into a socket, takes the socket out of the blank state and
    /// stores the timer's record in the deck slot. MenuClick is called on the new icon right after
    /// it is set up. The deck copy is then written to prefs.
    /// </summary>
    public void SetTimerCard(int socetNum)
    {
        UnitSocat target = UnitSocetList[socetNum].GetComponent<UnitSocat>();

        GameObject manageObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;

        yUnitIcon unitData = manageObj.GetComponent<yUnitIcon>();
        unitData.MyMenu = IconSubMenu;

        unitData.Number = ICONNUMBER;
        unitData.Owner = socetNum;

        unitData.MyManager = this.GetComponent<yWaveSettingMenu>();
        // The MonsterData comes from the TIMER unit code, so the icon and the deck slot resolve to
        // the same timer entry.
        unitData.MyData = jAssetBundleMng.MngMonsterData.Get((int)UNITCODE.TIMER);

        unitData.HaveMonsterData = COMMON.UnitCodeToMonsterdata(UNITCODE.TIMER, "M", "DungeonMonster");

        unitData.MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

        manageObj.transform.parent = UnitSocetList[socetNum].transform;
        manageObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        manageObj.transform.localPosition = new Vector3(-76f, 124f, 0f);

        unitData.MyIcon.spriteName = "Delaytime_card";
        manageObj.name = unitData.MyData.MonsterName;
        unitData.MyNameLabel.text = "DelayTime";

        unitData.MyRankLabel.enabled = false;
        unitData.MyCostLabel.text = "sec.";
        unitData.MyCostLabel.color = new Color(0.03f, 1f, 0f);
        unitData.MyCostLabel.fontSize = 18;
        unitData.MyCostLabel.transform.localPosition = new Vector3(71f, -92f, 0f);

        unitData.MyLevelLabel.text = "1";
        unitData.MyLevelLabel.color = new Color(0.03f, 1f, 0f);
        unitData.MyLevelLabel.pivot = UIWidget.Pivot.Center;
        unitData.MyLevelLabel.fontSize = 42;
        unitData.MyLevelLabel.transform.localPosition = new Vector3(68f, -60f, 0f);


        unitData.MyGrade.enabled = false;

        unitData.IsCurrentInDeck = true;

        UnitSocetList[socetNum].GetComponent<UnitSocat>().UnitIcon = manageObj;

        target.IsBlank = false;
        target.BtnSocet.SetActive(false);

        unitData.MenuClick();

        // 덱 저장 처리
        User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = unitData.HaveMonsterData;
        User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].DeckNum = socetNum;
        yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

        PlayerPrefs.SetString("ChangeDeckExist", "OK");
    }

    /// <summary>
    /// Places InputData into a socket. For an occupied socket it first checks the cost of the swap,
    /// then the replacement rules, and only after both pass does it free the old monster. For a
    /// blank socket it checks only the placement rules. When a rule check fails, the text shown in
    /// the popup is the value that check returned.
    /// </summary>
    public void AddToList(int socetNum)
    {
        UnitSocat target = UnitSocetList[socetNum].GetComponent<UnitSocat>();
        string isAbleOk = string.Empty;

        if (target.IsBlank == false)
        {
            // A swap is checked by net cost. For example, with CurrentCost 18, TotalCost 20 and an
            // old monster of cost 4, a new monster of cost 5 gives 19 and passes, while one of
            // cost 7 gives 21, shows the over-cost popup, and leaves the socket untouched.
            if ((CurrentCost + InputData.Cost - target.UnitIcon.GetComponent<yUnitIcon>().MyData.Cost) > TotalCost)
            {
                GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
                PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

                popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
                popNotice.LabelDescript.text = Localization.dictionary["OverCost"][User.UserLenguage];

                objPopup.transform.parent = this.gameObject.transform;
                objPopup.transform.localScale = Vector3.one;
                objPopup.transform.localPosition = new Vector3(0, 0, -300f);

                return;
            }

            // Both check methods return either the sentinel "AbleOK" or a localized message that
            // is shown as it stands.
            isAbleOk = CheckIsUseChangeMonster(InputData, target.UnitIcon.GetComponent<yUnitIcon>().MyData);

            if (isAbleOk == "AbleOK")
            {
                // The old monster's cost is removed before UpdateAddCost runs, so the swap is
                // measured against the budget with the old cost already freed.
                UpdateSubCost(target.UnitIcon.GetComponent<yUnitIcon>().MyData.Cost);

                if (target.UnitIcon.GetComponent<yUnitIcon>().MyData.MonsterName != "Timer")
                    AddRestUnits(target.UnitIcon.GetComponent<yUnitIcon>().HaveMonsterData);

                Destroy(target.UnitIcon);

            }
        }
        else
        {
            isAbleOk = CheckIsUseMonster(InputData);
        }

        if (isAbleOk != "AbleOK")
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = isAbleOk;

            objPopup.transform.parent = this.gameObject.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            return;
        }

        // For a blank socket this is the only budget check. For example, with 17 of 20 used, a
        // monster of cost 3 fits exactly, while one of cost 4 shows the over-cost popup.
        if (UpdateAddCost(InputData.Cost) == true)
        {
            GameObject manageObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;

            yUnitIcon unitData = manageObj.GetComponent<yUnitIcon>();
            unitData.MyMenu = IconSubMenu;

            unitData.Number = ICONNUMBER;
            unitData.Owner = socetNum;

            unitData.MyManager = this.GetComponent<yWaveSettingMenu>();
            unitData.MyData = InputData;
            unitData.HaveMonsterData = InputHaveMonData;
            unitData.MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

            manageObj.transform.parent = UnitSocetList[socetNum].transform;
            manageObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            manageObj.transform.localPosition = new Vector3(-76f, 124f, 0f);

            unitData.MyIcon.spriteName = InputData.MonsterImgName + "_icon";
            manageObj.name = COMMON.UnitCodeToName((UNITCODE)InputData.MonsterCode);
            unitData.MyNameLabel.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE)InputData.MonsterCode);
            unitData.MyLevelLabel.text = "LV" + InputHaveMonData.MonsterLv.ToString();
            unitData.MyRankLabel.text = InputHaveMonData.MonsterRank;

            if (InputHaveMonData.MonsterRank == "S" || InputHaveMonData.MonsterRank == "SS" || InputHaveMonData.MonsterRank == "SSS")
                unitData.MyRankLabel.color = new Color(0.38f, 1f, 0f);

            unitData.MyRankSprite.spriteName = COMMON.RankImgName(InputHaveMonData.MonsterRank);

            unitData.MyCostLabel.text = InputData.Cost.ToString();

            unitData.IsCurrentInDeck = true;

            UnitSocetList[socetNum].GetComponent<UnitSocat>().UnitIcon = manageObj;

            target.IsBlank = false;
            target.BtnSocet.SetActive(false);

            // RemoveRestUnits destroys InputGameObj, so at this point InputGameObj must still be
            // the inventory icon of the monster being placed.
            HaveMonster monData = InputHaveMonData;
            if (monData != null)
            {
                // 전체인벤에서 몬스터 지우기
                RemoveRestUnits(monData);

                // 덱 저장 처리
                User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = monData;
                User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].DeckNum = socetNum;
                yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

                PlayerPrefs.SetString("ChangeDeckExist", "OK");
            }
            else
            {
                Debug.Log(">>> Error");
            }

        }
        else
        {
            // 여유 코스트 초과
            Debug.Log("Over wave cost");

            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = Localization.dictionary["OverCost"][User.UserLenguage];

            objPopup.transform.parent = this.gameObject.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);
        }

    }

    /// <summary>
    /// Finishes a move that started from socket InputMoveSocetNum by dropping on socetNum. Dropping
    /// on the same socket only cancels the move. Dropping on an occupied socket swaps the two icons
    /// and their deck records. Dropping on a blank socket moves the icon there and leaves a
    /// placeholder in the source. A move needs InputMoveSocetNum to point at an occupied socket.
    /// </summary>
    public void ChangeToList(int socetNum)
    {
        GameObject socetA;
        GameObject socetB;

        GameObject iconA;
        GameObject iconB;

        //  0번이 ClickNum, 1번이 InputNum
        socetA = UnitSocetList[socetNum];
        // This reads UnitSocetList at InputMoveSocetNum, so a value of -1 here would fail.
        socetB = UnitSocetList[InputMoveSocetNum];

        iconA = socetA.GetComponent<UnitSocat>().UnitIcon;
        iconB = socetB.GetComponent<UnitSocat>().UnitIcon;

        if (socetNum == InputMoveSocetNum)
        {
            iconA.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

            IconSubMenu.MyIcon = null;
            InputMoveSocetNum = -1;

            return;
        }

        // Each icon is reparented and repositioned, and its Owner is updated to the socket's
        // SocetNum. This keeps later clicks pointing at the socket the icon now sits in.
        if (socetA.GetComponent<UnitSocat>().IsBlank == false)
        {
            iconB.transform.parent = socetA.transform;
            iconB.transform.localPosition = new Vector3(-76f, 124f, 0f);
            socetA.GetComponent<UnitSocat>().UnitIcon = iconB;
            iconB.GetComponent<yUnitIcon>().Owner = socetA.GetComponent<UnitSocat>().SocetNum;
            iconB.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

            iconA.transform.parent = socetB.transform;
            iconA.transform.localPosition = new Vector3(-76f, 124f, 0f);
            socetB.GetComponent<UnitSocat>().UnitIcon = iconA;
            iconA.GetComponent<yUnitIcon>().Owner = socetB.GetComponent<UnitSocat>().SocetNum;
            iconA.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

            // Only the Monster fields are swapped; each slot's DeckNum stays as it was, so each
            // slot keeps mapping to its own socket.
            User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = iconB.GetComponent<yUnitIcon>().HaveMonsterData;
            User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetB.GetComponent<UnitSocat>().SocetNum].Monster = iconA.GetComponent<yUnitIcon>().HaveMonsterData;
        }
        else
        {
            iconB.transform.parent = socetA.transform;
            iconB.transform.localPosition = new Vector3(-76f, 124f, 0f);
            socetA.GetComponent<UnitSocat>().UnitIcon = iconB;

            socetA.GetComponent<UnitSocat>().IsBlank = false;
            socetA.GetComponent<UnitSocat>().BtnSocet.SetActive(false);

            iconB.GetComponent<yUnitIcon>().Owner = socetA.GetComponent<UnitSocat>().SocetNum;
            iconB.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

            socetB.GetComponent<UnitSocat>().UnitIcon = null;
            socetB.GetComponent<UnitSocat>().IsBlank = true;
            socetB.GetComponent<UnitSocat>().BtnSocet.SetActive(true);

            // The moved monster takes the target slot, and the source slot gets the placeholder
            // record, so CreateWave later shows the source socket as blank.
            User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = iconB.GetComponent<yUnitIcon>().HaveMonsterData;
            User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetB.GetComponent<UnitSocat>().SocetNum].Monster = new HaveMonster(5110000, 0, "M", "NoNumber");// 더미몬스터 (0번 > 공백 판단)
        }

        IconSubMenu.MyIcon = null;
        InputMoveSocetNum = -1;

        // 덱 바뀌었다 저장해라
        yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

        // The flag is written after the serialized deck, so it only marks a deck that has already
        // been saved.
        PlayerPrefs.SetString("ChangeDeckExist", "OK");
    }

    /// <summary>
    /// Checks the per-deck limits when placing into a blank socket. An Artifact is refused if any
    /// entry in the deck already has Artifact grade, so a deck holds at most one. A Unique is
    /// refused if the same MonsterCode is already in the deck. Every other grade passes.
    /// Placeholder entries are looked up like any other entry.
    /// </summary>
    public string CheckIsUseMonster(MonsterData data)
    {
        if (data.Grade == "Artifact")
        {
            for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
            {
                if (jAssetBundleMng.MngMonsterData.Get(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode).Grade == "Artifact")
                    return Localization.dictionary["OnlyArtifact"][User.UserLenguage];
            }

            return "AbleOK";
        }
        else if (data.Grade == "Unique")
        {
            for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
            {
                if (User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode == data.MonsterCode)
                    return Localization.dictionary["OnlyUnique"][User.UserLenguage];
            }

            return "AbleOK";
        }

        return "AbleOK";
    }

    /// <summary>
    /// The same limits as CheckIsUseMonster, adjusted for replacing a monster. An Artifact
    /// replacing an Artifact passes without a scan, because the only Artifact is the one leaving. A
    /// Unique replacing the same code passes too. For example, if the deck's only Artifact is in
    /// slot 2, another Artifact may go into slot 2, but dropping it on a slot that holds a Normal
    /// is refused.
    /// </summary>
    public string CheckIsUseChangeMonster(MonsterData data, MonsterData oldData)
    {
        if (data.Grade == "Artifact")
        {
            if (oldData.Grade == "Artifact")
            {
                return "AbleOK";
            }

            for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
            {
                if (jAssetBundleMng.MngMonsterData.Get(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode).Grade == "Artifact")
                    return Localization.dictionary["OnlyArtifact"][User.UserLenguage];
            }

            return "AbleOK";
        }
        else if (data.Grade == "Unique")
        {
            if (data.MonsterCode == oldData.MonsterCode)
            {
                return "AbleOK";
            }

            for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
            {
                if (User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode == data.MonsterCode)
                    return Localization.dictionary["OnlyUnique"][User.UserLenguage];
            }

            return "AbleOK";
        }

        return "AbleOK";
    }

    /// <summary>
    /// Finds a deck monster in RestMonsterList by matching both its unique number and its code. If
    /// level and rank already match, it returns that index. Otherwise the deck copy is taken as
    /// correct: its level and rank are written into both the owned record and the rest entry before
    /// the index is returned. It returns -1 when no rest entry matches, or when no owned record has
    /// that unique number.
    /// </summary>
    public int FindRestMonster(HaveMonster data)
    {
        for (int i = 0; i < RestMonsterList.Count; ++i)
        {
            if (RestMonsterList[i].MonsterUniqueNum == data.MonsterUniqueNum && RestMonsterList[i].MonsterCode == data.MonsterCode)
            {
                // 성급 레벨이 같으면 넘어간다.
                if (RestMonsterList[i].MonsterLv == data.MonsterLv && RestMonsterList[i].MonsterRank == data.MonsterRank)
                    return i;
                else // 성급 레벨이 다르면 동기화 해줌
                {
                    for (int j = 0; j < User.UserHaveMonsterList.MonsterList.Count; ++j)
                    {
                        if (User.UserHaveMonsterList.MonsterList[j].MonsterUniqueNum == data.MonsterUniqueNum)
                        {
                            User.UserHaveMonsterList.MonsterList[j].MonsterLv = data.MonsterLv;
                            User.UserHaveMonsterList.MonsterList[j].MonsterRank = data.MonsterRank;

                            RestMonsterList[i].MonsterLv = data.MonsterLv;
                            RestMonsterList[i].MonsterRank = data.MonsterRank;

                            return i;
                        }
                    }
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Opens the info popup for one monster and records it in MonsterInfoData and InputHaveMonData,
    /// which DivideMonster and UpradeMonster use later. The decompose button is hidden for monsters
    /// in the deck. The upgrade button is shown only if the upgrade table allows the next level and
    /// both the soul stone cost and the gold cost (looked up under the grade name plus "Gold") are
    /// affordable at the current level.
    /// </summary>
    public void OpenMonsterInfoPopup(MonsterData data, HaveMonster haveMon, bool isInDeck)
    {
        MonsterInfoData = data;
        InputHaveMonData = haveMon;

        PopupMonsterInfoObj.SetActive(true);

        PopupMonsterInfo popInfo = PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>();

        if (isInDeck == true)
            popInfo.DividBtnObj.SetActive(false);
        else
            popInfo.DividBtnObj.SetActive(true);

        int needSoulStone = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade, haveMon.MonsterLv);
        bool isUnable = jAssetBundleMng.MngUgradeData.IsUnAbleUpgrade(data.Grade, haveMon.MonsterLv);

        if (needSoulStone > User.UserHaveProperty.UserSoulStone || isUnable == true ||
            jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade + "Gold", haveMon.MonsterLv) > User.UserHaveProperty.UserGold)
        {
            popInfo.UpgradeBtnObj.SetActive(false);
            // This not-enough-resources text is fixed and does not go through Localization.
            popInfo.LabelUseSoulStone.text = "자원이 부족 합니다.";
        }
        else
        {
            popInfo.UpgradeBtnObj.SetActive(true);
            popInfo.LabelUseSoulStone.text = "Use SoulStone : " + jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputHaveMonData.MonsterLv).ToString()
                + "\n Use Gold : " + jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade + "Gold", InputHaveMonData.MonsterLv).ToString();
        }
    }

    #endregion

    /// <summary>
    /// Each frame performs at most one state step, so at least three frames pass between the tables
    /// becoming ready and CreateWave running. CreateWave runs exactly once from here.
    /// </summary>
    void Update()
    {
        if (MyState == WAVESETTINGSTATE.DATALOAD)
        {
            // Requires all fourteen data managers to report IsDone before going on, because
            // CreateWave and the popups look up monster, upgrade and flexible-value data.
            if (jAssetBundleMng.MngWaveData.IsDone == true &&
                    jAssetBundleMng.MngMonsterData.IsDone == true &&
                    jAssetBundleMng.MngItemData.IsDone == true &&
                    jAssetBundleMng.MngUgradeData.IsDone == true &&
                    jAssetBundleMng.MngMonsterAbilityData.IsDone == true &&
                    jAssetBundleMng.MngDungeonWaveData.IsDone == true &&
                    jAssetBundleMng.MngInfinityWaveData.IsDone == true &&
                    jAssetBundleMng.MngInfinityLevelData.IsDone == true &&
                    jAssetBundleMng.MngRewardBoxData.IsDone == true &&
                    jAssetBundleMng.MngTreasureData.IsDone == true &&
                    jAssetBundleMng.MngTreasureAbilityData.IsDone == true &&
                    jAssetBundleMng.MngPvpRewardBoxData.IsDone == true &&
                    jAssetBundleMng.MngPvpRankingReward.IsDone == true &&
                    jAssetBundleMng.MngFlexibleValueData.IsDone == true)
            {
                MyState = WAVESETTINGSTATE.WAIT;
            }
        }
        else if (MyState == WAVESETTINGSTATE.WAIT)
        {
            // Uses yGametime's delta, not Unity's frame time, so the one-second wait follows that
            // clock.
            MyStackTime += yGametime.Instance.GameTimeDelta;

            if (MyStackTime >= 1f)
            {
                MyState = WAVESETTINGSTATE.START;
            }
        }
        else if (MyState == WAVESETTINGSTATE.START)
        {
            CreateWave();

            MyState = WAVESETTINGSTATE.PlAY;
        }
    }

    public void FailDownloadUserInfo()
    {
        Debug.Log(">>> UserInfo Download Fail");
    }

    /// <summary>
    /// The budget is the user's PossibleCost and is the same for all three decks.
    /// </summary>
    private void InitWaveCost()
    {
        SetTotalCost(User.UserDatas.PossibleCost);
    }

    #endregion

    /// <summary>
    /// Handles the decompose button in two steps. The first press enters selection mode. A later
    /// press with nothing selected leaves the mode, and a later press with selections opens a
    /// confirmation popup. It does nothing while a monster panel is open, while the inventory is
    /// empty, or while compounding.
    /// </summary>
    public void DivideReady()
    {
        if (SelectUseMonsterObj.GetActive())
            return;

        if (RestMonsterList.Count == 0)
            return;

        if (IsCompound == true)
            return;

        if (IsDecomposition == false)
        {
            IsDecomposition = true;

            SpriteBtnDecomp.spriteName = "UI_BTN_plus01";
            DecompBtnEffObj.SetActive(true);
            DecompBackObj.SetActive(true);
            DecompBackEffObj.SetActive(true);
        }
        else // Start Decomposition
        {
            if (DivideUnitIconList.Count == 0)
            {
                IsDecomposition = false;

                SpriteBtnDecomp.spriteName = "UI_BTN_plus03";
                DecompBtnEffObj.SetActive(false);
                DecompBackObj.SetActive(false);
                DecompBackEffObj.SetActive(false);

                return;
            }

            bool isUnique = false;
            bool isHighLevel = false;
            int maxSoulStone = 0;
            int minSoulStone = 0;
            int finalSoulStone = 0;

            // Adds up three per-grade soul stone values over all selected icons. For example, one
            // Normal and one Unique give final = GetSoulStone("Normal") + GetSoulStone("Unique");
            // the popup shows the summed minimum "~" summed maximum. Any Unique or Artifact
            // selection, or any selection at level 30 or higher, adds a warning line above the
            // main message.
            foreach (var divIcon in DivideUnitIconList)
            {
                if (divIcon.GetComponent<yUnitIcon>().MyData.Grade == "Unique" || divIcon.GetComponent<yUnitIcon>().MyData.Grade == "Artifact") { isUnique = true; }
                if (divIcon.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv >= 30) { isHighLevel = true; }

                finalSoulStone += User.GetSoulStone(divIcon.GetComponent<yUnitIcon>().MyData.Grade);
                minSoulStone += User.GetMinSoulStone(divIcon.GetComponent<yUnitIcon>().MyData.Grade);
                maxSoulStone += User.GetMaxSoulStone(divIcon.GetComponent<yUnitIcon>().MyData.Grade);
            }

            // 분해 점검
            string popDescript = string.Empty;

            if (isUnique == true)
            {
                popDescript += Localization.dictionary["DividHighGrade"][User.UserLenguage];
                popDescript += "\n";
            }

            if (isHighLevel == true)
            {
                popDescript += Localization.dictionary["DividHighLevel"][User.UserLenguage];
                popDescript += "\n";
            }

            popDescript += Localization.dictionary["DecompositionHeroes"][User.UserLenguage];


            // The amount actually awarded is fixed here, before confirmation. DivideSelectMonster
            // adds exactly this value, not an amount drawn from the displayed range.
            FinallyDivideSoulStone = finalSoulStone;

            GameObject objPopup = Instantiate(Resources.Load("UI/PopupDecomposition")) as GameObject;
            PopupDecomposition popDivMonster = objPopup.GetComponent<PopupDecomposition>();

            popDivMonster.LabelName.text = "Notice Decomposition";
            popDivMonster.LabelDescript.text = popDescript;

            popDivMonster.LabelSoulStoneNum.text = minSoulStone.ToString() + " ~ " + maxSoulStone.ToString();

            // Yes commits the decomposition through DivideSelectMonster; No restores every
            // selection through DivideCancle.
            popDivMonster.YesFunc = DivideSelectMonster;
            popDivMonster.NoFunc = DivideCancle;

            objPopup.transform.parent = this.gameObject.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);
        }
    }
    /// <summary>
    /// Decomposes the single monster shown in the info popup. A monster still registered in any
    /// deck is refused. On success it adds that grade's soul stone value, removes the inventory
    /// icon through InputGameObj, deletes the owned record, saves to the server, and closes the
    /// submenu and the given popup object.
    /// </summary>
    public void DivideMonster(GameObject obj)
    {
        // 선택한 몬스터를 분해한다.
        HaveMonster tmpMonster = InputHaveMonData;

        // 덱에 등록되어 있으면 안됨
        for (int i = 0; i < 3; ++i)
        {
            // The outer loop covers exactly deck indices 0 to 2, so WaveDeckAll must hold at least
            // three decks.
            for (int j = 0; j < User.UserWaveDeckList.WaveDeckAll[i].WaveList.Count; ++j)
            {
                if (User.UserWaveDeckList.WaveDeckAll[i].WaveList[j].Monster.MonsterUniqueNum == tmpMonster.MonsterUniqueNum)
                {
                    GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
                    PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

                    popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
                    popNotice.LabelDescript.text = Localization.dictionary["NotDecomposition"][User.UserLenguage];

                    objPopup.transform.parent = this.gameObject.transform;
                    objPopup.transform.localScale = Vector3.one;
                    objPopup.transform.localPosition = new Vector3(0, 0, -300f);

                    return;
                }
            }
        }

        // FinallyDivideSoulStone is overwritten with this single monster's value, replacing any
        // sum left over from DivideReady.
        FinallyDivideSoulStone = User.GetSoulStone(MonsterInfoData.Grade);
        User.UserHaveProperty.UserSoulStone += FinallyDivideSoulStone;
        RemoveRestUnits(tmpMonster);

        User.RemoveHaveMonster(tmpMonster.MonsterUniqueNum);

        Awsddb.DdbSaveUserInfo(Awsddb.DDbDefaultSuccess, Awsddb.DDbDefaultFail, true);
        LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

        // Close Popup;
        yIconSubMenu target = GameObject.Find("IconSubMenu").GetComponent<yIconSubMenu>();
        // The submenu found by name must still hold an icon; its manager then clears the input
        // state in the same way SetWave does.
        target.MyIcon.MyManager.OnWaveInputState(null, null, false, false);
        target.MyIcon = null;

        target.gameObject.SetActive(false);
        obj.SetActive(false);
    }

    /// <summary>
    /// The Yes callback of the decomposition popup. It removes every selected monster from
    /// RestMonsterList and from the owned list, and destroys their icons. It then adds the amount
    /// fixed in DivideReady and saves; DivideComplete runs once the save succeeds. With no
    /// selections it goes straight to DivideComplete.
    /// </summary>
    public void DivideSelectMonster()
    {
        Debug.Log("<<<< Start Divide Count = " + DivideUnitIconList.Count);

        if (DivideUnitIconList.Count == 0)
        {
            DivideComplete();
            return;
        }

        // 몬스터를 선택했기 때문에 몬스터 아이콘 삭제
        for (int i = 0; i < DivideUnitIconList.Count; ++i)
        {
            RestMonsterList.Remove(DivideUnitIconList[i].GetComponent<yUnitIcon>().HaveMonsterData);
            User.RemoveHaveMonster(DivideUnitIconList[i].GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum);
        }

        // Destroys and removes the item at index 0 until the list is empty. This keeps the loop
        // from skipping items while the list shrinks.
        while (DivideUnitIconList.Count > 0)
        {
            DestroyImmediate(DivideUnitIconList[0]);
            DivideUnitIconList.Remove(DivideUnitIconList[0]);
        }

        User.UserHaveProperty.UserSoulStone += FinallyDivideSoulStone;
        LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

        // The hero count is taken after the removals, so it shows the reduced total.
        LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();

        Awsddb.DdbSaveUserInfo(DivideComplete, Awsddb.DDbDefaultFail, true);
    }

    /// <summary>
    /// The No callback of the popup. It unmarks the selected icons and leaves selection mode;
    /// nothing is destroyed and no soul stones change.
    /// </summary>
    public void DivideCancle()
    {
        foreach (var divIcon in DivideUnitIconList)
        {
            divIcon.GetComponent<yUnitIcon>().IsSelectDecomp = false;
            divIcon.GetComponent<yUnitIcon>().MyDecomp.SetActive(false);
        }

        DivideUnitIconList.Clear();

        IsDecomposition = false;

        SpriteBtnDecomp.spriteName = "UI_BTN_plus03";
        DecompBtnEffObj.SetActive(false);
        DecompBackObj.SetActive(false);
        DecompBackEffObj.SetActive(false);
    }

    /// <summary>
    /// Runs after the server save succeeds. It leaves decomposition mode, lays out the grid again
    /// to close the gaps left by destroyed icons, and reports the amount gained by filling it into
    /// the localized "PopGetSoulStone" message.
    /// </summary>
    public void DivideComplete()
    {
        Debug.Log("<<<< End Divide Count = " + DivideUnitIconList.Count);

        // Server User Info Update 성공시
        User.ChangeServerState(2);

        // These four UI steps are the same ones DivideCancle uses, so both ways out leave the
        // button in the same state.
        IsDecomposition = false;

        SpriteBtnDecomp.spriteName = "UI_BTN_plus03";
        DecompBtnEffObj.SetActive(false);
        DecompBackObj.SetActive(false);
        DecompBackEffObj.SetActive(false);

        UnitInventoryGrid.Reposition();

        GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

        popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popNotice.LabelDescript.text = string.Format(Localization.dictionary["PopGetSoulStone"][User.UserLenguage], FinallyDivideSoulStone.ToString());

        objPopup.transform.parent = this.gameObject.transform;
        objPopup.transform.localScale = Vector3.one;
        objPopup.transform.localPosition = new Vector3(0, 0, -300f);
    }

    /// <summary>
    /// Deducts the rank-up price for the monster's current rank before the server save. The card
    /// game is built only in the save's success callback, CreateECardGame.
    /// </summary>
    public void RankUpSelectMonster()
    {
        User.UserHaveProperty.UserSoulStone = User.UserHaveProperty.UserSoulStone - RankUpExpendSoulStoneAmount();
        LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

        Awsddb.DdbSaveUserInfo(CreateECardGame, Awsddb.DDbDefaultFail, false);
    }

    public void CreateECardGame()
    {
        // Server User Info Update 성공시
        User.ChangeServerState(2);

        // The monster comes from the open SelectUseMonster panel, so that panel must have a
        // selection when this runs.
        HaveMonster monUnit = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectHaveMonsterData;
        MonsterData monData = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectMonsterData;
        bool isNoRank = false;

        // SSS is the top rank, so no game is started and a notice is shown instead.
        if (monUnit.MonsterRank == "SSS")
            isNoRank = true;

        if (isNoRank == true)
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = Localization.dictionary["NoRatings"][User.UserLenguage];

            objPopup.transform.parent = this.gameObject.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            return;
        }
        else
        {
            EmperorGameObj = Instantiate(Resources.Load("EmperorGame/EmperorGame")) as GameObject;

            EmperorGameObj.transform.parent = ECardContentsObj.transform;
            EmperorGameObj.transform.localScale = Vector3.one;
            EmperorGameObj.transform.localPosition = new Vector3(0, 0, -300f);

            yEmperorGame emperGame = EmperorGameObj.GetComponent<yEmperorGame>();

            emperGame.RankUpMonster = monUnit;
            emperGame.WaveManager = this.gameObject;

            // Rounds and cards per rank: D 1 and 3, C 1 and 5, B 1 and 7, A 3 and 5, S 5 and 5, SS
            // 7 and 5. Any other rank leaves the prefab's values in place.
            if (monUnit.MonsterRank == "D")
            {
                emperGame.MaxRound = 1;
                emperGame.MaxCard = 3;
            }
            else if (monUnit.MonsterRank == "C")
            {
                emperGame.MaxRound = 1;
                emperGame.MaxCard = 5;
            }
            else if (monUnit.MonsterRank == "B")
            {
                emperGame.MaxRound = 1;
                emperGame.MaxCard = 7;
            }
            else if (monUnit.MonsterRank == "A")
            {
                emperGame.MaxRound = 3;
                emperGame.MaxCard = 5;
            }
            else if (monUnit.MonsterRank == "S")
            {
                emperGame.MaxRound = 5;
                emperGame.MaxCard = 5;
            }
            else if (monUnit.MonsterRank == "SS")
            {
                emperGame.MaxRound = 7;
                emperGame.MaxCard = 5;
            }

            // Builds a display-only card of the monster inside the game's hero area, so the player
            // sees which monster is being ranked up.
            GameObject createObj = Instantiate(Resources.Load("UI/ViewUnitIcon")) as GameObject;
            createObj.transform.parent = emperGame.HeroParentObj.transform;
            createObj.transform.localScale = Vector3.one;
            createObj.transform.localPosition = new Vector3(0, 18, -10f);

            ViewUnitIcon unitIcon = createObj.GetComponent<ViewUnitIcon>();

            unitIcon.LabelName.text = monData.MonsterName;
            unitIcon.LabelLv.text = monUnit.MonsterLv.ToString();
            unitIcon.LabelCost.text = monData.Cost.ToString();
            unitIcon.LabelRank.text = monUnit.MonsterRank;
            unitIcon.SpriteRank.spriteName = COMMON.RankImgName(monUnit.MonsterRank);

            unitIcon.SpriteIcon.spriteName = monData.MonsterImgName + "_icon";

            emperGame.ViewRankUpCard = createObj;

            // Registers the game so that the back-button handling on User can close it through
            // OnClose.
            User.CurrentOpenPopupDestroyBack = EmperorGameObj;
            User.PopupDestroyBackFunction = EmperorGameObj.GetComponent<yEmperorGame>().OnClose;
        }
    }

    /// <summary>
    /// Called with the monster that won a rank-up. It raises the owned record's rank one step and
    /// copies the new rank into every deck entry that carries InputHaveMonData's unique number,
    /// across all three decks, and into InputHaveMonData itself. It then refreshes the inventory
    /// icon and the panel icon, including stats, and saves. ShowPopupContinueRankUp runs once the
    /// save succeeds.
    /// </summary>
    public void RankUpComplete(HaveMonster haveMon)
    {
        for (int i = 0; i < User.UserHaveMonsterList.MonsterList.Count; ++i)
        {
            if (User.UserHaveMonsterList.MonsterList[i].MonsterUniqueNum == haveMon.MonsterUniqueNum)
            {
                // For example, B becomes A, and SS becomes SSS.
                User.UserHaveMonsterList.MonsterList[i].MonsterRank = NewUpRank(User.UserHaveMonsterList.MonsterList[i].MonsterRank);

                for (int j = 0; j < 3; ++j)
                {
                    for (int k = 0; k < User.UserWaveDeckList.WaveDeckAll[j].WaveList.Count; ++k)
                    {
                        if (User.UserWaveDeckList.WaveDeckAll[j].WaveList[k].Monster.MonsterUniqueNum == InputHaveMonData.MonsterUniqueNum)
                        {
                            User.UserWaveDeckList.WaveDeckAll[j].WaveList[k].Monster.MonsterRank = User.UserHaveMonsterList.MonsterList[i].MonsterRank;
                        }
                    }
                }

                if (InputHaveMonData != null)
                {
                    InputHaveMonData.MonsterRank = User.UserHaveMonsterList.MonsterList[i].MonsterRank;
                }

                yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

                // Rank and level changes store the flag "NO", while deck-layout edits store "OK".
                PlayerPrefs.SetString("ChangeDeckExist", "NO");

                // 갱신
                InputGameObj.GetComponent<yUnitIcon>().MyRankLabel.text = InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterRank;
                InputGameObj.GetComponent<yUnitIcon>().MyRankSprite.spriteName = COMMON.RankImgName(InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterRank);

                SelectUseIcon tmpIcon = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon;

                tmpIcon.MyRankLabel.text = InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterRank;
                string rank = InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterRank;

                // Only switches to the green color; the new rank is always one step higher, so the
                // color never has to go back.
                if (rank == "S" || rank == "SS" || rank == "SSS")
                {
                    InputGameObj.GetComponent<yUnitIcon>().MyRankLabel.color = new Color(0.38f, 1f, 0f);
                    tmpIcon.MyRankLabel.color = new Color(0.38f, 1f, 0f);
                }

                tmpIcon.MyRankSprite.spriteName = COMMON.RankImgName(InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterRank);

                // Stats are read from the ability table using the monster's AbilityCode plus one
                // and the refreshed record, so the panel shows values for the new rank.
                MonsterAbilityData AbilityData = jAssetBundleMng.MngMonsterAbilityData.Get(MonsterInfoData.AbilityCode + 1, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData);
                tmpIcon.LabelHP.text = ((int)AbilityData.HP).ToString();
                tmpIcon.LabelAP.text = ((int)AbilityData.AP).ToString();
                tmpIcon.LabelSP.text = AbilityData.SP.ToString();
                tmpIcon.LabelMoveSpeed.text = AbilityData.MoveSpeed.ToString();

                Awsddb.DdbSaveUserInfo(ShowPopupContinueRankUp, Awsddb.DDbDefaultFail, false);
            }
        }
    }

    /// <summary>
    /// The Yes callback of the continue popup. It reads the already raised rank, sets the round and
    /// card counts from the same table as CreateECardGame on both the game and its MyMachine,
    /// deducts the price for the new rank, and saves. RankUpContinueStart then resets the game. At
    /// SSS it shows a notice whose Done closes the game.
    /// </summary>
    public void RankUpContinue()
    {
        HaveMonster monUnit = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectHaveMonsterData;
        MonsterData monData = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectMonsterData;
        yEmperorGame emperGame = EmperorGameObj.GetComponent<yEmperorGame>();

        bool isNoRank = false;

        if (monUnit.MonsterRank == "SSS")
            isNoRank = true;

        if (isNoRank == true)
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = Localization.dictionary["NoRatings"][User.UserLenguage];

            // Closing the notice also closes the game, because no further rank-up is possible.
            popNotice.DoneFunc = EmperorGameObj.GetComponent<yEmperorGame>().OnClose;

            objPopup.transform.parent = EmperorGameObj.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            // Depth 320 keeps these notices above the game's own panels.
            objPopup.GetComponent<UIPanel>().depth = 320;

            return;
        }

        if (monUnit.MonsterRank == "D")
        {
            emperGame.MaxRound = 1;
            emperGame.MaxCard = 3;
            emperGame.MyMachine.MaxRound = 1;
            emperGame.MyMachine.MaxCard = 3;
        }
        else if (monUnit.MonsterRank == "C")
        {
            emperGame.MaxRound = 1;
            emperGame.MaxCard = 5;
            emperGame.MyMachine.MaxRound = 1;
            emperGame.MyMachine.MaxCard = 5;
        }
        else if (monUnit.MonsterRank == "B")
        {
            emperGame.MaxRound = 1;
            emperGame.MaxCard = 7;
            emperGame.MyMachine.MaxRound = 1;
            emperGame.MyMachine.MaxCard = 7;
        }
        else if (monUnit.MonsterRank == "A")
        {
            emperGame.MaxRound = 3;
            emperGame.MaxCard = 5;
            emperGame.MyMachine.MaxRound = 3;
            emperGame.MyMachine.MaxCard = 5;
        }
        else if (monUnit.MonsterRank == "S")
        {
            emperGame.MaxRound = 5;
            emperGame.MaxCard = 5;
            emperGame.MyMachine.MaxRound = 5;
            emperGame.MyMachine.MaxCard = 5;
        }
        else if (monUnit.MonsterRank == "SS")
        {
            emperGame.MaxRound = 7;
            emperGame.MaxCard = 5;
            emperGame.MyMachine.MaxRound = 7;
            emperGame.MyMachine.MaxCard = 5;
        }

        // The price is calculated from the already raised rank, so each further round costs the
        // next step of the table.
        User.UserHaveProperty.UserSoulStone = User.UserHaveProperty.UserSoulStone - RankUpExpendSoulStoneAmount();
        LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

        Awsddb.DdbSaveUserInfo(RankUpContinueStart, Awsddb.DDbDefaultFail, false);
    }

    /// <summary>
    /// Runs only once the save succeeds, so the game restarts only after the soul stones have been
    /// stored.
    /// </summary>
    public void RankUpContinueStart()
    {
        User.ChangeServerState(2);
        EmperorGameObj.GetComponent<yEmperorGame>().ResetGame();
    }

    public void ShowPopupContinueRankUp()
    {
        // Server User Info Update 성공시 (every branch below ends the server call)
        User.ChangeServerState(2);

        // The rank is the one RankUpComplete just raised, because the panel's record was updated
        // there.
        string rank = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectHaveMonsterData.MonsterRank;
        string grade = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectMonsterData.Grade;
        bool isNoRank = false;

        if (rank == "SSS")
            isNoRank = true;

        if (isNoRank == true)
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = Localization.dictionary["NoRatings"][User.UserLenguage];

            popNotice.DoneFunc = EmperorGameObj.GetComponent<yEmperorGame>().OnClose;

            objPopup.transform.parent = EmperorGameObj.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            objPopup.GetComponent<UIPanel>().depth = 320;

            return;
        }

        // Checks the next round's price before offering to continue. For example, with 500 soul
        // stones, a Normal at rank C costs 400 and the continue prompt appears; at rank B it costs
        // 600, 500 minus 600 is below zero, and a notice showing 600 closes the game.
        if((User.UserHaveProperty.UserSoulStone - RankUpExpendSoulStoneAmount()) < 0)
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = string.Format(Localization.dictionary["Less Soulstone"][User.UserLenguage], RankUpExpendSoulStoneAmount());

            popNotice.DoneFunc = EmperorGameObj.GetComponent<yEmperorGame>().OnClose;

            objPopup.transform.parent = EmperorGameObj.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            objPopup.GetComponent<UIPanel>().depth = 320;

            return;
        }

        GameObject objPopup2 = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        PopupCommonNotice2 popNotice2 = objPopup2.GetComponent<PopupCommonNotice2>();

        popNotice2.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popNotice2.LabelDescript.text = Localization.dictionary["Continue RankUp"][User.UserLenguage];

        // Yes leads to RankUpContinue, which charges the price again; No closes the game.
        popNotice2.YesFunc = RankUpContinue;
        popNotice2.NoFunc = EmperorGameObj.GetComponent<yEmperorGame>().OnClose;

        objPopup2.transform.parent = EmperorGameObj.transform;
        objPopup2.transform.localScale = Vector3.one;
        objPopup2.transform.localPosition = new Vector3(0, 0, -300f);

        objPopup2.GetComponent<UIPanel>().depth = 320;
    }

    /// <summary>
    /// Returns the next rank in the order D, C, B, A, S, SS, SSS. Any value without a case, SSS
    /// included, falls through to the initial "B".
    /// </summary>
    public string NewUpRank(string rank)
    {
        string newRank = "B";

        switch (rank)//grade가 정해진다.
        {
            case "D":
                newRank = "C";
                break;
            case "C":
                newRank = "B";
                break;
            case "B":
                newRank = "A";
                break;
            case "A":
                newRank = "S";
                break;
            case "S":
                newRank = "SS";
                break;
            case "SS":
                newRank = "SSS";
                break;
        }

        return newRank;
    }

    // 진급비용 
    public int RankUpExpendSoulStoneAmount()
    {
        // The price depends on the selected monster's grade and current rank, read from the
        // SelectUseMonster panel. For example, a Unique at rank A costs 7000, and an Artifact at
        // SS costs 150000. Rank SSS, and any grade other than Normal, Unique or Artifact, gives 0.
        int price = 0;

        switch (SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectMonsterData.Grade)
        {
            case "Normal":
                switch (SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectHaveMonsterData.MonsterRank)
                {
                    case "D":
                        price = 200;
                        break;
                    case "C":
                        price = 400;
                        break;
                    case "B":
                        price = 600;
                        break;
                    case "A":
                        price = 1000;
                        break;
                    case "S":
                        price = 2000;
                        break;
                    case "SS":
                        price = 5000;
                        break;
                }
                break;
            case "Unique":
                switch (SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectHaveMonsterData.MonsterRank)
                {
                    case "D":
                        price = 700;
                        break;
                    case "C":
                        price = 1400;
                        break;
                    case "B":
                        price = 3000;
                        break;
                    case "A":
                        price = 7000;
                        break;
                    case "S":
                        price = 15000;
                        break;
                    case "SS":
                        price = 35000;
                        break;
                }
                break;
            case "Artifact":
                switch (SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectHaveMonsterData.MonsterRank)
                {
                    case "D":
                        price = 2500;
                        break;
                    case "C":
                        price = 5000;
                        break;
                    case "B":
                        price = 11000;
                        break;
                    case "A":
                        price = 25000;
                        break;
                    case "S":
                        price = 60000;
                        break;
                    case "SS":
                        price = 150000;
                        break;
                }
                break;
        }

        return price;
    }

    /// <summary>
    /// Raises the selected monster's level by one. It first checks that the soul stone and gold
    /// costs for the current level are affordable, then that the level is below
    /// COMMON.GetGradeMaxLevel for its grade; each failing check shows a notice and stops. The new
    /// level is copied into the owned record, every matching entry in the three decks, and
    /// InputHaveMonData, and is then saved locally and to the server.
    /// </summary>
    public void UpradeMonster(GameObject obj)
    {
        if (User.UserHaveProperty.UserSoulStone < jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv) ||
            User.UserHaveProperty.UserGold < jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade + "Gold", InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv))
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = Localization.dictionary["NotEnough"][User.UserLenguage];

            objPopup.transform.parent = this.gameObject.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            return;
        }

        if (InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv >= COMMON.GetGradeMaxLevel(InputGameObj.GetComponent<yUnitIcon>().MyData.Grade))
        {
            GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

            popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popNotice.LabelDescript.text = Localization.dictionary["MaxLevel"][User.UserLenguage];

            objPopup.transform.parent = this.gameObject.transform;
            objPopup.transform.localScale = Vector3.one;
            objPopup.transform.localPosition = new Vector3(0, 0, -300f);

            return;
        }

        SOUND.Instance.OneShotSound(UpgradeSound, 1f);

        //유저 인벤토리 리스트 비교
        for (int i = 0; i < User.UserHaveMonsterList.MonsterList.Count; ++i)
        {
            if (User.UserHaveMonsterList.MonsterList[i].MonsterUniqueNum == InputHaveMonData.MonsterUniqueNum)
            {
                User.UserHaveMonsterList.MonsterList[i].MonsterLv += 1;

                for (int j = 0; j < 3; ++j)
                {
                    for (int k = 0; k < User.UserWaveDeckList.WaveDeckAll[j].WaveList.Count; ++k)
                    {
                        if (User.UserWaveDeckList.WaveDeckAll[j].WaveList[k].Monster.MonsterUniqueNum == InputHaveMonData.MonsterUniqueNum)
                        {
                            User.UserWaveDeckList.WaveDeckAll[j].WaveList[k].Monster.MonsterLv = User.UserHaveMonsterList.MonsterList[i].MonsterLv;
                        }
                    }
                }

                if (InputHaveMonData != null)
                    InputHaveMonData.MonsterLv = User.UserHaveMonsterList.MonsterList[i].MonsterLv;

                // The cost is looked up at the icon's level minus one, which is the level that was
                // checked, provided the icon's record already shows the raised level. For example,
                // going from level 5 to 6, it charges the level-5 amounts that were checked above.
                User.UserHaveProperty.UserSoulStone -= jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv - 1);
                User.UserHaveProperty.UserGold -= jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade + "Gold", InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv - 1);

                // Only level sorting depends on MonsterLv, so the grid is reordered only in that
                // mode.
                if (CurrentUnitSort == (int)SORTUNIT.LEVEL)
                    UnitInventoryGrid.Reposition();

                yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

                PlayerPrefs.SetString("ChangeDeckExist", "NO");

                Awsddb.DdbSaveUserInfo(Awsddb.DDbDefaultSuccess, Awsddb.DDbDefaultFail, true);

                LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

                InputGameObj.GetComponent<yUnitIcon>().MyLevelLabel.text = "LV" + InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv;

                SelectUseIcon tmpIcon = obj.GetComponent<SelectUseIcon>();

                tmpIcon.MyLevelLabel.text = "LV" + InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv;

                MonsterAbilityData AbilityData = jAssetBundleMng.MngMonsterAbilityData.Get(MonsterInfoData.AbilityCode + 1, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData);
                tmpIcon.LabelHP.text = ((int)AbilityData.HP).ToString();
                tmpIcon.LabelAP.text = ((int)AbilityData.AP).ToString();
                tmpIcon.LabelSP.text = AbilityData.SP.ToString();
                tmpIcon.LabelMoveSpeed.text = AbilityData.MoveSpeed.ToString();

                // The panel's cost labels now show the price of the next upgrade, at the new
                // level.
                tmpIcon.LabelUpGold.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade + "Gold", InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv).ToString();
                tmpIcon.LabelUpSoulStone.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv).ToString();


                // A new upgrade effect replaces any that is still showing. The counter records
                // that one pending DeleteUnitUpgradeEffect call now belongs to an effect that is
                // already gone.
                if (UnitUpgradeEff != null)
                {
                    DeleteUpEffCnt++;
                    DestroyImmediate(UnitUpgradeEff);
                }

                UnitUpgradeEff = Instantiate(Resources.Load("UI/UnitUpgradeEffect")) as GameObject;
                UnitUpgradeEff.transform.parent = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon.transform;
                UnitUpgradeEff.transform.localScale = Vector3.one;
                UnitUpgradeEff.transform.localPosition = new Vector3(-202f, -232f, -80f);

                Invoke("DeleteUnitUpgradeEffect", 2f);

                return;
            }
        }
    }
    /// <summary>
    /// The upgrade effect currently shown, if any. DeleteUnitUpgradeEffect removes it two seconds
    /// after it was created.
    /// </summary>
    public GameObject UnitUpgradeEff;
    /// <summary>
    /// The number of scheduled deletions that must be skipped because their effect has already been
    /// replaced.
    /// </summary>
    public int DeleteUpEffCnt = 0;
    /// <summary>
    /// Each upgrade schedules one call. For example, with upgrades at 0 s and 1 s, the second
    /// destroys the first effect and sets the counter to 1. At 2 s the first call only lowers the
    /// counter to 0, and at 3 s the second call destroys the effect that is still showing.
    /// </summary>
    public void DeleteUnitUpgradeEffect()
    {
        if (DeleteUpEffCnt > 0)
        {
            DeleteUpEffCnt--;
        }
        else
        {
            DestroyImmediate(UnitUpgradeEff);
        }
    }
    /// <summary>
    /// Toggles the compound panel. Opening it registers ClickBtnCompoundX as the back-button close
    /// handler and asks the player to choose a grade. Pressing again closes the panel through
    /// ClickBtnCompoundX. It is ignored during decomposition and while a compound is running.
    /// </summary>
    public void CompoundSelectMonster()
    {
        if (IsDecomposition == true)
            return;

        if (IsCompoundStart == true)
            return;

        if (IsCompound == false)
        {
            SpriteBtnCompound.spriteName = "UI_BTN_plus02";

            User.CurrentOpenPopupActiveFalse = CompoundMonsterObj;
            User.PopupUnActiveFunction = ClickBtnCompoundX;

            CompoundMonsterObj.SetActive(true);

            LabelCompoundDesc.text = Localization.dictionary["Choise grade"][User.UserLenguage];
            LabelCompoundDesc.color = new Color(1f, 0.67f, 0f);

            IsCompound = true;
        }
        else
        {
            ClickBtnCompoundX();
        }
    }

    /// <summary>
    /// Copies a clicked inventory icon into the next free slot of the chosen grade, which has room
    /// for five Normal or three Unique icons. The copy shares the original's data and keeps Number
    /// -1, so it never takes a number from ICONNUMBER. When the last slot is filled, the message
    /// changes and the start button is highlighted.
    /// </summary>
    public void AddCompoundMonster(GameObject CompountUnitIcon)
    {
        // The count is checked before adding, so with five Normal slots filled (count 5 is greater
        // than 4) nothing more is added.
        if (IsCompoundNormal == true)
        {
            if (CompoundNormalListNum > 4)
                return;
        }
        else if (IsCompoundUnique == true)
        {
            if (CompoundUniqueListNum > 2)
                return;
        }

        yUnitIcon clickMon = CompountUnitIcon.GetComponent<yUnitIcon>();

        GameObject manageObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
        yUnitIcon unitData = manageObj.GetComponent<yUnitIcon>();

        unitData.MyMenu = IconSubMenu;

        unitData.Number = -1;
        unitData.Owner = -1;

        unitData.MyManager = this;
        unitData.MyData = clickMon.MyData;
        unitData.HaveMonsterData = clickMon.HaveMonsterData;
        unitData.MenuType = yIconSubMenu.SUBMENUTYPE.USE;

        unitData.IsSelectCompound = true;

        if (IsCompoundNormal == true)
        {
            manageObj.transform.parent = CompoundNormalList[CompoundNormalListNum].transform;
        }
        else if (IsCompoundUnique == true)
        {
            manageObj.transform.parent = CompoundUniqueList[CompoundUniqueListNum].transform;
        }

        manageObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        manageObj.transform.localPosition = new Vector3(0, 0, -10f);

        unitData.MyIcon.spriteName = clickMon.MyData.MonsterImgName + "_icon";
        manageObj.name = COMMON.UnitCodeToName((UNITCODE)clickMon.HaveMonsterData.MonsterCode);
        unitData.MyNameLabel.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE)clickMon.HaveMonsterData.MonsterCode);
        unitData.MyLevelLabel.text = "LV" + clickMon.HaveMonsterData.MonsterLv.ToString();
        unitData.MyRankLabel.text = clickMon.HaveMonsterData.MonsterRank;

        if (clickMon.HaveMonsterData.MonsterRank == "S" || clickMon.HaveMonsterData.MonsterRank == "SS" || clickMon.HaveMonsterData.MonsterRank == "SSS")
            unitData.MyRankLabel.color = new Color(0.38f, 1f, 0f);

        unitData.MyRankSprite.spriteName = COMMON.RankImgName(clickMon.HaveMonsterData.MonsterRank);

        unitData.MyCostLabel.text = clickMon.MyData.Cost.ToString();

        // CompoundUnitIconList is filled in the same order as the slots, so an index in this list
        // is also a slot index; RemoveCompoundMonster depends on this.
        CompoundUnitIconList.Add(manageObj);

        if (IsCompoundNormal == true)
        {
            CompoundNormalListNum++;

            if (CompoundNormalListNum >= 5)
            {
                LabelCompoundDesc.text = Localization.dictionary["Choise Notice"][User.UserLenguage];
                LabelCompoundDesc.color = new Color(1f, 0f, 0f);

                SpriteBtnCompoundStart.spriteName = "UI_BTN_plus02";

                // The count is held at the slot capacity.
                CompoundNormalListNum = 5;
            }
        }
        else if (IsCompoundUnique == true)
        {
            CompoundUniqueListNum++;

            if (CompoundUniqueListNum >= 3)
            {
                LabelCompoundDesc.text = Localization.dictionary["Choise Notice"][User.UserLenguage];
                LabelCompoundDesc.color = new Color(1f, 0f, 0f);

                SpriteBtnCompoundStart.spriteName = "UI_BTN_plus02";

                CompoundUniqueListNum = 3;
            }
        }
    }

    /// <summary>
    /// Takes one monster out of the compound selection. Its index in CompoundUnitIconList is used
    /// as its slot index. The matching inventory icon is unmarked, the slot's icon is destroyed,
    /// the count drops, and every later icon is moved back one slot. For example, with five filled
    /// and index 1 removed, the count becomes 4, and the icons in slots 2, 3 and 4 move to slots 1,
    /// 2 and 3.
    /// </summary>
    public void RemoveCompoundMonster(GameObject CompountUnitIcon)
    {
        int removeCnt = 0;

        for (int i = 0; i < CompoundUnitIconList.Count; ++i)
        {
            if (CompountUnitIcon.GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum == CompoundUnitIconList[i].GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum)
            {
                removeCnt = i;
                CompoundUnitIconList.Remove(CompoundUnitIconList[i]);
                break;
            }
        }

        // 인벤토리에 나명의 몬스터 선택 제거
        yUnitIcon[] TempArr = UnitInventoryGrid.GetComponentsInChildren<yUnitIcon>();

        // The inventory icon is found by the unique number of the icon still parented to the slot;
        // the slot icon is only destroyed further down.
        if (IsCompoundNormal == true)
        {
            foreach (yUnitIcon UnitIcon in TempArr)
            {
                if (UnitIcon.HaveMonsterData.MonsterUniqueNum == CompoundNormalList[removeCnt].GetComponentInChildren<yUnitIcon>().HaveMonsterData.MonsterUniqueNum)
                {
                    UnitIcon.IsSelectCompound = false;
                    UnitIcon.MyDecomp.SetActive(false);
                    break;
                }
            }
        }
        else if (IsCompoundUnique == true)
        {
            foreach (yUnitIcon UnitIcon in TempArr)
            {
                if (UnitIcon.HaveMonsterData.MonsterUniqueNum == CompoundUniqueList[removeCnt].GetComponentInChildren<yUnitIcon>().HaveMonsterData.MonsterUniqueNum)
                {
                    UnitIcon.IsSelectCompound = false;
                    UnitIcon.MyDecomp.SetActive(false);
                    break;
                }
            }
        }

        SpriteBtnCompoundStart.spriteName = "UI_BTN_plus03";

        if (IsCompoundNormal == true)
        {
            LabelCompoundDesc.text = Localization.dictionary["Choise 5 Normal"][User.UserLenguage];
            LabelCompoundDesc.color = new Color(1, 1, 1);

            Destroy(CompoundNormalList[removeCnt].GetComponentInChildren<yUnitIcon>().gameObject);

            CompoundNormalListNum--;
            for (int i = removeCnt; i < CompoundNormalListNum; ++i)
            {
                CompoundNormalList[i + 1].GetComponentInChildren<yUnitIcon>().gameObject.transform.parent = CompoundNormalList[i].transform;
            }

            // 그리드 리포지션이 제대로 하기위해 로딩 끄고 다시키면서 포지션 위치 잡아줌
            User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();

            // The loading overlay stays up until the coroutine has set every moved icon's position
            // again.
            StartCoroutine(SortCompoundNormal());
        }
        else if (IsCompoundUnique == true)
        {
            LabelCompoundDesc.text = Localization.dictionary["Choise 3 Unique"][User.UserLenguage];
            LabelCompoundDesc.color = new Color(1, 1, 1);

            Destroy(CompoundUniqueList[removeCnt].GetComponentInChildren<yUnitIcon>().gameObject);
            CompoundUniqueListNum--;
            for (int i = removeCnt; i < CompoundUniqueListNum; ++i)
            {
                CompoundUniqueList[i + 1].GetComponentInChildren<yUnitIcon>().gameObject.transform.parent = CompoundUniqueList[i].transform;
            }

            // 그리드 리포지션이 제대로 하기위해 로딩 끄고 다시키면서 포지션 위치 잡아줌
            User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();

            StartCoroutine(SortCompoundUnique());
        }
    }

    /// <summary>
    /// Walks the filled slots, waits one frame for any icon whose local x is already 0, and then
    /// sets each icon to the standard slot position (0, 0, -10). It hides the loading overlay at
    /// the end.
    /// </summary>
    IEnumerator SortCompoundNormal()
    {
        int NormalCompoundListSortCnt = 0;

        while (NormalCompoundListSortCnt < CompoundNormalListNum)
        {
            if (CompoundNormalList[NormalCompoundListSortCnt].GetComponentInChildren<yUnitIcon>().gameObject.transform.localPosition.x == 0f)
                yield return null;

            CompoundNormalList[NormalCompoundListSortCnt].GetComponentInChildren<yUnitIcon>().gameObject.transform.localPosition = new Vector3(0, 0, -10f);

            NormalCompoundListSortCnt++;
        }

        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();
    }

    /// <summary>
    /// The Unique-slot counterpart of SortCompoundNormal, limited by CompoundUniqueListNum.
    /// </summary>
    IEnumerator SortCompoundUnique()
    {
        int UniqueCompoundListSortCnt = 0;

        while (UniqueCompoundListSortCnt < CompoundUniqueListNum)
        {
            if (CompoundUniqueList[UniqueCompoundListSortCnt].GetComponentInChildren<yUnitIcon>().gameObject.transform.localPosition.x == 0f)
                yield return null;

            CompoundUniqueList[UniqueCompoundListSortCnt].GetComponentInChildren<yUnitIcon>().gameObject.transform.localPosition = new Vector3(0, 0, -10f);

            UniqueCompoundListSortCnt++;
        }

        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();
    }

    /// <summary>
    /// Choosing a grade first clears any earlier selection, so the slots never mix grades. It is
    /// ignored while a compound is running.
    /// </summary>
    public void ClickBtnCompoundNormal()
    {
        if (IsCompoundStart == true)
            return;

        ClearCompound();

        IsCompoundNormal = true;

        LabelCompoundDesc.text = Localization.dictionary["Choise 5 Normal"][User.UserLenguage];
        LabelCompoundDesc.color = new Color(1f, 1f, 1f);

        SpriteCompoundNormal.spriteName = "CARD_NORMAL";
    }

    public void ClickBtnCompoundUnique()
    {
        if (IsCompoundStart == true)
            return;

        ClearCompound();

        IsCompoundUnique = true;

        LabelCompoundDesc.text = Localization.dictionary["Choise 3 Unique"][User.UserLenguage];
        LabelCompoundDesc.color = new Color(1f, 1f, 1f);

        SpriteCompoundUnique.spriteName = "CARD_UNIQUE";
    }

    /// <summary>
    /// Closes the compound panel after clearing all selections, unless a compound is running.
    /// </summary>
    public void ClickBtnCompoundX()
    {
        if (IsCompoundStart == true)
            return;

        ClearCompound();

        SpriteBtnCompound.spriteName = "UI_BTN_plus03";

        IsCompound = false;

        CompoundMonsterObj.SetActive(false);
    }

    /// <summary>
    /// Resets the compound selection. The result card is hidden, slot icons are destroyed at once
    /// so the counts can be reset, and inventory icons lose their compound marks.
    /// CompoundUnitIconListD, the list of monsters consumed by a running compound, is kept while
    /// IsCompoundStart is true, so CreateNewCompoundMonster can still destroy them after calling
    /// this.
    /// </summary>
    public void ClearCompound()
    {
        // 합성할 몬스터 카드를 보여주는 그리드 정리
        NewCompoundMonsterObj.SetActive(false);

        // 합성할 몬스터 카드 정리
        CompoundUnitIconList.Clear();

        // Start중이 아닐때만 정리
        if (IsCompoundStart == false)
            CompoundUnitIconListD.Clear();

        // 합성 몬스터 선택 제거
        yUnitIcon[] tempArra = UnitInventoryGrid.GetComponentsInChildren<yUnitIcon>();

        foreach (yUnitIcon UnitIcon in tempArra)
        {
            if (UnitIcon.IsSelectCompound)
            {
                UnitIcon.IsSelectCompound = false;
                UnitIcon.MyDecomp.SetActive(false);
            }
        }

        // Only the mode that is active owns slot icons, so only those slots are emptied.
        if (IsCompoundNormal == true)
        {
            for (int i = 0; i < CompoundNormalListNum; ++i)
                DestroyImmediate(CompoundNormalList[i].GetComponentInChildren<yUnitIcon>().gameObject);
        }
        else if (IsCompoundUnique == true)
        {
            for (int i = 0; i < CompoundUniqueListNum; ++i)
                DestroyImmediate(CompoundUniqueList[i].GetComponentInChildren<yUnitIcon>().gameObject);
        }

        CompoundNormalListNum = 0;
        CompoundUniqueListNum = 0;
        IsCompoundNormal = false;
        IsCompoundUnique = false;

        SpriteCompoundNormal.spriteName = "CARD_NORMAL_GRAY";
        SpriteCompoundUnique.spriteName = "CARD_UNIQUE_GRAY";

        SpriteBtnCompoundStart.spriteName = "UI_BTN_plus03";
    }

    /// <summary>
    /// Starts a compound once a grade is chosen and every slot is full. Five Normal or three Unique
    /// are required; otherwise a notice is shown. It then blocks the back button, plays the effect
    /// and sound, shows the loading box, and starts a timed chain: after 1 s the slot area is
    /// hidden, and 4 s later the new monster is created.
    /// </summary>
    public void ClickBtnStartCompound()
    {
        if (!(IsCompoundNormal) && !(IsCompoundUnique))
        {
            ShowPopupNoSelectGrade();
            return;
        }

        if (IsCompoundStart == true)
            return;

        if (IsCompoundNormal == true)
        {
            if (CompoundNormalListNum < 5)
            {
                ShowPopuplessCompoundCard();
                return;
            }
        }
        else if (IsCompoundUnique == true)
        {
            if (CompoundUniqueListNum < 3)
            {
                ShowPopuplessCompoundCard();
                return;
            }
        }

        // Setting this early makes every compound button, and ClearCompound's list reset, ignore
        // input until CompoundComplete.
        IsCompoundStart = true;

        User.IsBtnGameBackBlock = true;

        if (IsCompoundNormal == true)
            UnitCompoundEff = Instantiate(Resources.Load("UI/EFFCompoundNormal")) as GameObject;
        else if (IsCompoundUnique == true)
            UnitCompoundEff = Instantiate(Resources.Load("UI/EFFCompoundUnique")) as GameObject;

        // The effect is a child of the compound panel and stays until CompoundComplete destroys
        // it.
        UnitCompoundEff.transform.parent = CompoundMonsterObj.transform;
        UnitCompoundEff.transform.localScale = Vector3.one;
        UnitCompoundEff.transform.localPosition = new Vector3(0, 244f, -350f);

        SOUND.Instance.OneShotSound(CompoundSound, 1f);

        User.LoadContentsObj.GetComponent<LoadingContents>().OnLoadingBoxOnly();

       // The delay gives the effect time to play before the slot area is hidden.
       Invoke("CompoundParentsActiveOff", 1f);
    }

    /// <summary>
    /// The second step of the timed chain. It hides the slot area and schedules the result 4 s
    /// later.
    /// </summary>
    public void CompoundParentsActiveOff()
    {
        CompoundParentsObj.SetActive(false);
        Invoke("CreateNewCompoundMonster", 4f);
    }

    /// <summary>
    /// Finishes a compound. It removes the consumed monsters from the inventory and the owned list,
    /// picks the new grade by chance, creates a random monster of that grade at level 1, adds it to
    /// the owned list, the collection and the inventory, shows it on the result card, and saves.
    /// CompoundComplete runs once the save succeeds.
    /// </summary>
    public void CreateNewCompoundMonster()
    {
        SOUND.Instance.OneShotSound(CompoundCompleteSound, 1f);
        // 합성 마무리 절차
        bool isNormal = IsCompoundNormal;
        // Both flags are copied first, because ClearCompound resets them to false.
        bool isUnique = IsCompoundUnique;

        ClearCompound();

        // 합성이 시작되면 정리된 카드를 파괴한다.
        for (int i = 0; i < CompoundUnitIconListD.Count; ++i)
        {
            RestMonsterList.Remove(CompoundUnitIconListD[i].GetComponent<yUnitIcon>().HaveMonsterData);
            User.RemoveHaveMonster(CompoundUnitIconListD[i].GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum);
        }

        // Destroys and removes the item at index 0 until the list is empty; the Clear call after
        // this finds it already empty.
        while(CompoundUnitIconListD.Count > 0)
        {
            DestroyImmediate(CompoundUnitIconListD[0]);
            CompoundUnitIconListD.Remove(CompoundUnitIconListD[0]);
        }

        CompoundUnitIconListD.Clear();

        // Normal input gives Normal, or Unique if the roll succeeds. Unique input gives Unique, or
        // Artifact if it succeeds. The chances are the two FlexibleValue entries, passed to
        // ProbCalculator with 100 as the second argument.
        string grade = "Normal";
        
        int newGradePer = (int)jAssetBundleMng.MngFlexibleValueData.Get(1000001).FlexibleValue; // 노멀카드 합성 시 새로운 카드의 등급이 유니크 아틀 확률이됨
        int newGradePer2 = (int)jAssetBundleMng.MngFlexibleValueData.Get(1000002).FlexibleValue; // 유니크카드 합성 시 새로운 카드의 등급이 유니크 아틀 확률이됨

        Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHH Flexible Rate = " + newGradePer + " , " + newGradePer2);

        if (isNormal == true)
        {
            grade = "Normal";

            if (yGameUtil.Instance.ProbCalculator(newGradePer, 100) == true)
                grade = "Unique";
        }
        else if (isUnique == true)
        {
            grade = "Unique";

            if (yGameUtil.Instance.ProbCalculator(newGradePer2, 100) == true)
                grade = "Artifact";
        }

        int codeNum = jAssetBundleMng.MngMonsterData.GetRandomMonsterCode(grade);

        // The counter is raised before the unique number is built. For example, with a counter of
        // 41 the new unique number is the GoogleID followed by "42".
        User.UserDatas.MonsterUniqueCnt++;
        // Rank comes from COMMON.GetMonsterRank; the level always starts at 1.
        HaveMonster newMon = new HaveMonster(codeNum, 1, COMMON.GetMonsterRank(), User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());
        User.UserHaveMonsterList.MonsterList.Add(newMon);

        User.GettedMonsterListAdd(newMon.MonsterCode); //.collection 용 유니크한 카드 코드 획득하여 저장

        // AddRestUnits also appends the record to RestMonsterList.
        AddRestUnits(newMon);

        MonsterData monData = jAssetBundleMng.MngMonsterData.Get(codeNum);

        NewCompoundMonsterObj.SetActive(true);


        NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyIcon.spriteName = monData.MonsterImgName + "_icon";
        NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyNameLabel.gameObject.GetComponent<UILocalize>().key = COMMON.UnitCodeToNameKey((UNITCODE) codeNum);
        NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyLevelLabel.text = "LV" + newMon.MonsterLv.ToString();
        NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyRankLabel.text = newMon.MonsterRank;

        if (newMon.MonsterRank == "S" || newMon.MonsterRank == "SS" || newMon.MonsterRank == "SSS")
            NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyRankLabel.color = new Color(0.38f, 1f, 0f);

        NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyRankSprite.spriteName = COMMON.RankImgName(newMon.MonsterRank);

        NewCompoundMonsterObj.GetComponent<NewCompoundMonster>().NewUnit.MyCostLabel.text = monData.Cost.ToString();

        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();

        Awsddb.DdbSaveUserInfo(CompoundComplete, Awsddb.DDbDefaultFail, true);
    }

    /// <summary>
    /// Runs after the server save succeeds. It removes the effect, shows the slot area again, lays
    /// out the grid, and clears the running and back-block flags so the panel accepts input again.
    /// </summary>
    public void CompoundComplete()
    {
        // Server User Info Update 성공시
        User.ChangeServerState(2);

        DestroyImmediate(UnitCompoundEff);
        CompoundParentsObj.SetActive(true);
        UnitInventoryGrid.Reposition();

        LabelCompoundDesc.text = Localization.dictionary["Choise grade"][User.UserLenguage];
        LabelCompoundDesc.color = new Color(1f, 0.67f, 0f);

        IsCompoundStart = false;

        User.IsBtnGameBackBlock = false;
    }

    /// <summary>
    /// Picks the message for the active grade. With neither grade active, the description is empty.
    /// </summary>
    public void ShowPopupUnfairCompoundCard()
    {
        string popDescript = string.Empty;

        if (IsCompoundNormal == true)
        {
            popDescript = Localization.dictionary["Select Normal"][User.UserLenguage];
        }
        else if (IsCompoundUnique == true)
        {
            popDescript = Localization.dictionary["Select Unique"][User.UserLenguage];
        }

        GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

        popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popNotice.LabelDescript.text = popDescript;

        objPopup.transform.parent = this.gameObject.transform;
        objPopup.transform.localScale = Vector3.one;
        objPopup.transform.localPosition = new Vector3(0, 0, -300f);
    }

    /// <summary>
    /// Reminds the player how many cards the active grade needs: five Normal or three Unique.
    /// </summary>
    public void ShowPopuplessCompoundCard()
    {
        string popDescript = string.Empty;

        if (IsCompoundNormal == true)
        {
            popDescript = Localization.dictionary["Pop Choise 5 Normal"][User.UserLenguage];
        }
        else if (IsCompoundUnique == true)
        {
            popDescript = Localization.dictionary["Pop Choise 3 Unique"][User.UserLenguage];
        }

        GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

        popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popNotice.LabelDescript.text = popDescript;

        objPopup.transform.parent = this.gameObject.transform;
        objPopup.transform.localScale = Vector3.one;
        objPopup.transform.localPosition = new Vector3(0, 0, -300f);
    }

    /// <summary>
    /// Shown by ClickBtnStartCompound when no grade has been chosen.
    /// </summary>
    public void ShowPopupNoSelectGrade()
    {
        GameObject objPopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice popNotice = objPopup.GetComponent<PopupCommonNotice>();

        popNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popNotice.LabelDescript.text = Localization.dictionary["Pop Coise grade"][User.UserLenguage];

        objPopup.transform.parent = this.gameObject.transform;
        objPopup.transform.localScale = Vector3.one;
        objPopup.transform.localPosition = new Vector3(0, 0, -300f);
    }

    public UISprite SpritePVPWaveBtn;
    public GameObject PVPWaveBtnEff;
    public UISprite SpriteEndlessWaveBtn;
    public GameObject EndlessWaveBtnEff;
    public UISprite SpriteDungeonWaveBtn;
    public GameObject DungeonWaveBtnEff;
    /// <summary>
    /// Lowered by the three wave tab methods and by CreateWave, and raised again only at the end of
    /// CreateWave. This stops a second tap from starting another rebuild before the first finishes.
    /// </summary>
    public bool IsAbleWaveDeckChange = true;

    /// <summary>
    /// Switches to deck 0. SetWaveEndless and SetWaveDungeon do the same for decks 1 and 2. When
    /// coming from another menu, it first moves the top menu to index 1, stores that index, and
    /// picks the menu button sprite, using one sprite for language 0 and the other for every other
    /// language. After the rebuild it refreshes the hero count and the cost label.
    /// </summary>
    public void SetWavePVP()
    {
        if (IsAbleWaveDeckChange == false)
            return;

        IsAbleWaveDeckChange = false;

        if (User.UserNowNemu != NOWMENU.WAVE)
        {
            SpriteIAC.spriteName = "ui_txt_cost";
            SpriteIAC.width = 43;
            SpriteIAC.height = 20;

            TopMenu.MyPanel.MenuSetPosition(1);

            PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", 1);

            if (User.UserLenguage == 0)
            { SpriteMenuBtn.spriteName = "ui_btn_M_heroes"; }
            else
            { SpriteMenuBtn.spriteName = "ui_btn_M_heros_h"; }
        }

        SetWave(0);

        LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
        OnChangeCostViewer();
    }
    /// <summary>
    /// The same steps as SetWavePVP, for deck 1.
    /// </summary>
    public void SetWaveEndless()
    {
        if (IsAbleWaveDeckChange == false)
            return;

        IsAbleWaveDeckChange = false;

        if (User.UserNowNemu != NOWMENU.WAVE)
        {
            SpriteIAC.spriteName = "ui_txt_cost";
            SpriteIAC.width = 43;
            SpriteIAC.height = 20;

            TopMenu.MyPanel.MenuSetPosition(1);

            PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", 1);

            if (User.UserLenguage == 0)
            { SpriteMenuBtn.spriteName = "ui_btn_M_heroes"; }
            else
            { SpriteMenuBtn.spriteName = "ui_btn_M_heros_h"; }
        }

        SetWave(1);

        LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
        OnChangeCostViewer();
    }
    /// <summary>
    /// The same steps as SetWavePVP, for deck 2.
    /// </summary>
    public void SetWaveDungeon()
    {
        if (IsAbleWaveDeckChange == false)
            return;

        IsAbleWaveDeckChange = false;

        if (User.UserNowNemu != NOWMENU.WAVE)
        {
            SpriteIAC.spriteName = "ui_txt_cost";
            SpriteIAC.width = 43;
            SpriteIAC.height = 20;

            TopMenu.MyPanel.MenuSetPosition(1);

            PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", 1);

            if (User.UserLenguage == 0)
            { SpriteMenuBtn.spriteName = "ui_btn_M_heroes"; }
            else
            { SpriteMenuBtn.spriteName = "ui_btn_M_heros_h"; }
        }

        SetWave(2);

        LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();

        OnChangeCostViewer();
    }

    /// <summary>
    /// Changes the deck being edited. It shows soul stones in the top menu, closes any open input
    /// or submenu, updates the tab sprites, stores the deck index on User and in "LAST_SET_WAVE" so
    /// Start restores it, and then rebuilds through WaveClear and CreateWave in that order.
    /// </summary>
    public void SetWave(int deckNum)
    {
        TopMenu.SpriteSAT.spriteName = "ui_icon_soulstone";
        TopMenu.LabelSAT.text = User.UserHaveProperty.UserSoulStone.ToString();

        if (InputObj.GetComponent<yIconSubMenu>().MyIcon != null)
        {
            InputObj.GetComponent<yIconSubMenu>().MyIcon.MyManager.OnWaveInputState(null, null, false, false);
            InputObj.GetComponent<yIconSubMenu>().MyIcon = null;
        }

        InputObj.GetComponent<yIconSubMenu>().gameObject.SetActive(false);

        ChangeWaveSetBtn(deckNum);

        User.UserCurrentSettingWaveNum = deckNum;

        PlayerPrefs.SetInt("LAST_SET_WAVE", deckNum);

        WaveClear();
        CreateWave();
    }

    /// <summary>
    /// Removes every icon of the current view before CreateWave rebuilds it. Sockets are reset to
    /// not-blank with the add button hidden; CreateWave marks the blank ones again.
    /// </summary>
    public void WaveClear()
    {
        DestroyImmediate(InputGameObj);

        for (int i = 0; i < UnitSocetList.Length; ++i)
        {
            UnitSocetList[i].GetComponent<UnitSocat>().IsBlank = false;
            UnitSocetList[i].GetComponent<UnitSocat>().BtnSocet.SetActive(false);
            UnitSocetList[i].GetComponent<UnitSocat>().IsInputReady = false;

            Destroy(UnitSocetList[i].GetComponent<UnitSocat>().UnitIcon);
        }

        // The loop runs childCount times and always passes GetChild(0). It depends on
        // NGUITools.Destroy removing that child from the grid right away; otherwise the same child
        // would be picked every time.
        int childCount = UnitInventoryGrid.transform.childCount;

        for (int i = 0; i < childCount; ++i)
        {
            NGUITools.Destroy(UnitInventoryGrid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Values 0, 1 and 2 highlight a single tab, 3 highlights all three, and 4 highlights none. Any
    /// other value leaves the sprites and effects unchanged.
    /// </summary>
    public void ChangeWaveSetBtn(int currentNum)
    {
        if (currentNum == 0)
        {
            SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp01";
            SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB02";
            SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon02";

            PVPWaveBtnEff.SetActive(true);
            EndlessWaveBtnEff.SetActive(false);
            DungeonWaveBtnEff.SetActive(false);
        }

        if (currentNum == 1)
        {
            SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB01";
            SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon02";
            SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp02";

            EndlessWaveBtnEff.SetActive(true);
            DungeonWaveBtnEff.SetActive(false);
            PVPWaveBtnEff.SetActive(false);
        }

        if (currentNum == 2)
        {
            SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon01";
            SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp02";
            SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB02";

            DungeonWaveBtnEff.SetActive(true);
            PVPWaveBtnEff.SetActive(false);
            EndlessWaveBtnEff.SetActive(false);
        }

        if (currentNum == 3)
        {
            SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon01";
            SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp01";
            SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB01";

            DungeonWaveBtnEff.SetActive(true);
            PVPWaveBtnEff.SetActive(true);
            EndlessWaveBtnEff.SetActive(true);
        }
        if (currentNum == 4)
        {
            SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon02";
            SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp02";
            SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB02";

            DungeonWaveBtnEff.SetActive(false);
            PVPWaveBtnEff.SetActive(false);
            EndlessWaveBtnEff.SetActive(false);
        }
    }

    /// <summary>
    /// Reports whether any entry in deck dNum holds the given unique number; it stops at the first
    /// match.
    /// </summary>
    public bool FindUnitInWaveDeck(int dNum, string uNum)
    {
        bool exist = false;

        for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[dNum].WaveList.Count; ++i)
        {
            if (User.UserWaveDeckList.WaveDeckAll[dNum].WaveList[i].Monster.MonsterUniqueNum == uNum)
            {
                exist = true;
                break;
            }
        }

        return exist;
    }

    /// <summary>
    /// Marks an icon with the other decks that also hold its monster. The first deck found uses
    /// IndeckTicker1 and a second uses IndeckTicker2. For example, on deck 0 with the monster in
    /// decks 1 and 2, ticker 1 shows the endless icon and ticker 2 the dungeon icon; if it is only
    /// in deck 2, ticker 1 shows the dungeon icon. Tickers are only switched on here, except during
    /// ReleaseAll, which hides both.
    /// </summary>
    public void ShowInOtherDeck(yUnitIcon unitIcon)
    {
        bool alreadyOn = false;

        switch (User.UserCurrentSettingWaveNum)
        {
            case 0:
                if (FindUnitInWaveDeck(1, unitIcon.HaveMonsterData.MonsterUniqueNum) == true)
                {
                    unitIcon.IndeckTicker1.SetActive(true);
                    unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_eb";

                    alreadyOn = true;
                }

                if (FindUnitInWaveDeck(2, unitIcon.HaveMonsterData.MonsterUniqueNum) == true)
                {
                    if (alreadyOn == true)
                    {
                        unitIcon.IndeckTicker2.SetActive(true);
                        unitIcon.IndeckTicker2.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";
                    }
                    else
                    {
                        unitIcon.IndeckTicker1.SetActive(true);
                        unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";
                    }

                }
                break;
            case 1:
                if (FindUnitInWaveDeck(0, unitIcon.HaveMonsterData.MonsterUniqueNum) == true)
                {
                    unitIcon.IndeckTicker1.SetActive(true);
                    unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_pvp";

                    alreadyOn = true;
                }

                if (FindUnitInWaveDeck(2, unitIcon.HaveMonsterData.MonsterUniqueNum) == true)
                {
                    if (alreadyOn == true)
                    {
                        unitIcon.IndeckTicker2.SetActive(true);
                        unitIcon.IndeckTicker2.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";
                    }
                    else
                    {
                        unitIcon.IndeckTicker1.SetActive(true);
                        unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";
                    }

                }
                break;
            case 2:
                if (FindUnitInWaveDeck(0, unitIcon.HaveMonsterData.MonsterUniqueNum) == true)
                {
                    unitIcon.IndeckTicker1.SetActive(true);
                    unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_pvp";

                    alreadyOn = true;
                }

                if (FindUnitInWaveDeck(1, unitIcon.HaveMonsterData.MonsterUniqueNum) == true)
                {
                    if (alreadyOn == true)
                    {
                        unitIcon.IndeckTicker2.SetActive(true);
                        unitIcon.IndeckTicker2.GetComponent<UISprite>().spriteName = "ui_icon_eb";
                    }
                    else
                    {
                        unitIcon.IndeckTicker1.SetActive(true);
                        unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_eb";
                    }

                }
                break;
        }

        if (IsReleaseAll == true)
        {
            unitIcon.IndeckTicker1.SetActive(false);
            unitIcon.IndeckTicker2.SetActive(false);
        }
    }

    #region //----------------------
    //전체해제 
    private bool IsReleaseAll;

    /// <summary>
    /// Removes the selected monster, InputHaveMonData, from all three decks. The release flag hides
    /// its inventory markers and makes OnRemoveWave skip its own prefs write. If the monster is in
    /// the current deck, IconSubMenu.OnRemove is asked to take it out; in the other two decks its
    /// slots are overwritten with the placeholder record. The deck is written to prefs once at the
    /// end, and DoneReleaseAll clears the flag.
    /// </summary>
    public void ReleaseAll()
    {
        IsReleaseAll = true;

        string currentMonsterUniNum = InputHaveMonData.MonsterUniqueNum;

        yUnitIcon[] TempList = UnitInventoryGrid.GetComponentsInChildren<yUnitIcon>();

        foreach (yUnitIcon unitIcon in TempList)
        {
            if (unitIcon.HaveMonsterData.MonsterUniqueNum == currentMonsterUniNum)
            {
                ShowInOtherDeck(unitIcon);
            }
        }

        for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; ++i)
        {
            if (User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterUniqueNum == InputHaveMonData.MonsterUniqueNum)
            {
                IconSubMenu.OnRemove();
                break;
            }
        }
       
        // The current deck is skipped here, because its slot is handled through the submenu above.
        for (int i = 0; i < 3; ++i)
        {
            if (i == User.UserCurrentSettingWaveNum)
                continue;

            for (int j = 0; j < User.UserWaveDeckList.WaveDeckAll[i].WaveList.Count; ++j)
            {
                if (User.UserWaveDeckList.WaveDeckAll[i].WaveList[j].Monster.MonsterUniqueNum == currentMonsterUniNum)
                {
                    User.UserWaveDeckList.WaveDeckAll[i].WaveList[j].Monster = new HaveMonster(5110000, 0, "M", "NoNumber");
                }
            }
        }

        SelectUseMonsterObj.GetComponent<SelectUseMonster>().SpriteBtnReleaseAll.spriteName = "UI_BTN_plus03";

        yPlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON<WaveDeckList>(User.UserWaveDeckList), "fendenor_playerprefs_battleking");

        PlayerPrefs.SetString("ChangeDeckExist", "OK");

        DoneReleaseAll();
    }

    /// <summary>
    /// Ends a release-all by passing the state value used by every success callback here, and lets
    /// tickers and prefs writes behave normally again.
    /// </summary>
    public void DoneReleaseAll()
    {
        User.ChangeServerState(2);

        IsReleaseAll = false;
    }

    /// <summary>
    /// Shows the number of owned monsters; it is refreshed after decomposition and when a wave tab
    /// is chosen.
    /// </summary>
    public UILabel LabelHeroCount;

    // Dedck Effect
    public GameObject DeckInputEffObj;
    public GameObject DecompBtnEffObj;
    public GameObject DecompBackEffObj;

    // 정렬
    public UILabel LabelSortUnit;
    /// <summary>
    /// Holds an int SORTUNIT value so that it can be stored in player prefs as it is.
    /// </summary>
    public int CurrentUnitSort = (int)SORTUNIT.GRADE;

    /// <summary>
    /// Comparer for NGUI grid sorting. Higher grade numbers come first, then names in ascending
    /// string.Compare order, then higher levels first. For example, two Unique cards with the same
    /// name at levels 12 and 30 are placed 30 first.
    /// </summary>
    public static int SortRestUnitsByGrade(Transform a, Transform b)
    {
        yUnitIcon monA = a.GetComponent<yUnitIcon>();
        yUnitIcon monB = b.GetComponent<yUnitIcon>();

        if (COMMON.ParseGradeToNumber(monA.MyData.Grade) < COMMON.ParseGradeToNumber(monB.MyData.Grade))
            return 1;
        else if (COMMON.ParseGradeToNumber(monA.MyData.Grade) > COMMON.ParseGradeToNumber(monB.MyData.Grade))
            return -1;

        int sortCompare = string.Compare(monA.MyData.MonsterName, monB.MyData.MonsterName);

        if (sortCompare == 0)
        {
            if (monA.HaveMonsterData.MonsterLv < monB.HaveMonsterData.MonsterLv)
                return 1;
            else if (monA.HaveMonsterData.MonsterLv == monB.HaveMonsterData.MonsterLv)
                return 0;
            else
                return -1;
        }

        return sortCompare;
    }

    /// <summary>
    /// Like the grade comparer, but sorts on MonsterData.Cost first, with higher costs first.
    /// </summary>
    public static int SortRestUnitsByCost(Transform a, Transform b)
    {
        yUnitIcon monA = a.GetComponent<yUnitIcon>();
        yUnitIcon monB = b.GetComponent<yUnitIcon>();

        if (monA.MyData.Cost < monB.MyData.Cost)
            return 1;
        else if (monA.MyData.Cost > monB.MyData.Cost)
            return -1;

        int sortCompare = string.Compare(monA.MyData.MonsterName, monB.MyData.MonsterName);

        if (sortCompare == 0)
        {
            if (monA.HaveMonsterData.MonsterLv < monB.HaveMonsterData.MonsterLv)
                return 1;
            else if (monA.HaveMonsterData.MonsterLv == monB.HaveMonsterData.MonsterLv)
                return 0;
            else
                return -1;
        }

        return sortCompare;
    }

    /// <summary>
    /// Higher levels come first; equal levels fall back to the name comparison. Cards with the same
    /// level and name compare as equal.
    /// </summary>
    public static int SortRestUnitsByLevel(Transform a, Transform b)
    {
        yUnitIcon monA = a.GetComponent<yUnitIcon>();
        yUnitIcon monB = b.GetComponent<yUnitIcon>();

        if (monA.HaveMonsterData.MonsterLv < monB.HaveMonsterData.MonsterLv)
            return 1;
        else if (monA.HaveMonsterData.MonsterLv > monB.HaveMonsterData.MonsterLv)
            return -1;

        int sortCompare = string.Compare(monA.MyData.MonsterName, monB.MyData.MonsterName);

        if (sortCompare == 0)
        {
            if (monA.HaveMonsterData.MonsterLv < monB.HaveMonsterData.MonsterLv)
                return 1;
            else if (monA.HaveMonsterData.MonsterLv == monB.HaveMonsterData.MonsterLv)
                return 0;
            else
                return -1;
        }

        return sortCompare;
    }

    /// <summary>
    /// Cycles GRADE, COST, LEVEL and back to GRADE. Each step stores the new value under
    /// "LAST_SET_SORT" so that Start restores it, and swaps in the matching comparer. Reposition
    /// then applies it; any value outside the three only repositions with the current comparer.
    /// </summary>
    public void SortRestUnits()
    {
        switch(CurrentUnitSort)
        {
            case (int)SORTUNIT.GRADE:
                LabelSortUnit.text = "COST";
                CurrentUnitSort = (int)SORTUNIT.COST;

                PlayerPrefs.SetInt("LAST_SET_SORT", (int)SORTUNIT.COST);

                UnitInventoryGrid.onCustomSort = SortRestUnitsByCost;
                break;
            case (int)SORTUNIT.COST:
                LabelSortUnit.text = "LEVEL";
                CurrentUnitSort = (int)SORTUNIT.LEVEL;

                PlayerPrefs.SetInt("LAST_SET_SORT", (int)SORTUNIT.LEVEL);

                UnitInventoryGrid.onCustomSort = SortRestUnitsByLevel;
                break;
            case (int)SORTUNIT.LEVEL:
                LabelSortUnit.text = "GRADE";
                CurrentUnitSort = (int)SORTUNIT.GRADE;

                PlayerPrefs.SetInt("LAST_SET_SORT", (int)SORTUNIT.GRADE);

                UnitInventoryGrid.onCustomSort = SortRestUnitsByGrade;
                break;
        }

        UnitInventoryGrid.Reposition();
    }

    // 합성
    public GameObject CompoundMonsterObj;
    /// <summary>
    /// Slot area hidden after the first second of a compound and shown again by CompoundComplete.
    /// </summary>
    public GameObject CompoundParentsObj;

    /// <summary>
    /// The five Normal slot parents, filled in order starting from index 0.
    /// </summary>
    public GameObject[] CompoundNormalList;
    /// <summary>
    /// Number of filled Normal slots, from 0 to 5; it also serves as the index of the next free
    /// slot.
    /// </summary>
    public int CompoundNormalListNum = 0;

    /// <summary>
    /// The three Unique slot parents, used the same way as the Normal slots.
    /// </summary>
    public GameObject[] CompoundUniqueList;
    /// <summary>
    /// Number of filled Unique slots, from 0 to 3.
    /// </summary>
    public int CompoundUniqueListNum = 0;

    /// <summary>
    /// At most one of the two grade flags is true: choosing a grade clears the selection first, and
    /// ClearCompound resets both.
    /// </summary>
    public bool IsCompoundNormal = false;
    public bool IsCompoundUnique = false;
    public bool IsCompoundStart = false;

    public UISprite SpriteCompoundNormal;
    public UISprite SpriteCompoundUnique;
    public UISprite SpriteBtnCompound;
    public UISprite SpriteBtnCompoundStart;

    public GameObject NewCompoundMonsterObj;
    public UILabel LabelCompoundDesc;

    /// <summary>
    /// Copies shown in the compound slots, kept in the same order as the slots.
    /// </summary>
    public List<GameObject> CompoundUnitIconList = new List<GameObject>();
    /// <summary>
    /// The inventory icons consumed by a running compound. CreateNewCompoundMonster removes their
    /// monsters and destroys the icons, and ClearCompound empties the list only when no compound is
    /// running.
    /// </summary>
    public List<GameObject> CompoundUnitIconListD = new List<GameObject>();

    public GameObject UnitCompoundEff;

    // 진급
    public GameObject ECardContentsObj;
    /// <summary>
    /// The emperor card game instance created by CreateECardGame. RankUpContinue,
    /// ShowPopupContinueRankUp and their notices read it, so it must exist while a rank-up is in
    /// progress.
    /// </summary>
    public GameObject EmperorGameObj;

    //전체 효과음 
    public AudioClip MenuBGM;

    //개별 효과음
    public AudioClip UpgradeSound;
    public AudioClip CompoundSound;
    public AudioClip CompoundCompleteSound;

    //분해 소울스톤 값 
    public int FinallyDivideSoulStone = 0;
    #endregion
}
