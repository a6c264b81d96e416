/*
 * Holds one player's state: the saved data blocks, runtime flags such as the current menu and
 * server state, and the popups that are open with their close callbacks. The constructor fills
 * three wave decks of ten slots each, so deck code can index any slot. Helper methods map treasure
 * codes to levels, endless codes to battle levels, and grades to soul-stone ranges.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UserInfo
{
    /// <summary>
    /// Values 0 to 2, set from an int by ChangeServerState.
    /// </summary>
    public enum SERVERSTATE { NONE = 0, SERVERTIME = 1, DONE = 2 }

    public UserDatas UserDatas = new UserDatas();
    public UserHaveProperty UserHaveProperty = new UserHaveProperty();
    public UserHaveMonsterList UserHaveMonsterList = new UserHaveMonsterList();
    public WaveDeckList UserWaveDeckList = new WaveDeckList();
    public UserHaveRewardBoxCnt UserHaveRewardBoxCnt = new UserHaveRewardBoxCnt();
    public UserHaveTreasure UserHaveTreasure = new UserHaveTreasure();
    public UserEndlessInfoData UserEndlessInfoData = new UserEndlessInfoData();
    public List<int> GettedMonsterList = new List<int>();
    public List<EndlessRankerData> UserEndlessTopRankerData = new List<EndlessRankerData>();

    public int UserLenguage;
    public BATTLEKIND UserBattleKind;
    public int UserCurrentSettingWaveNum;
    public NOWMENU UserNowNemu;
    public string UserGoogleName;
    public string UserGoogleAccount;
    public bool IsCrossAdsSetting;
    public bool IsBtnGameBackBlock;
    public SERVERSTATE ServerState;

    public GameObject LoadContentsObj;
    public GameObject CurrentOpenPopupDestroy;
    public GameObject CurrentOpenPopupDestroyBack;
    public GameObject CurrentOpenPopupActiveFalse;
    public GameObject CurrentOpenPopupInPopupActiveFalse;
    public System.Action PopupDestroyBackFunction;
    public System.Action PopupUnActiveFunction;

    public UserInfo()
    {
        // Three decks of ten slots; each slot holds a placeholder monster instead of null.
        for (int i = 0; i < 3; ++i)
        {
            WaveDeck deck = new WaveDeck();

            for (int j = 0; j < 10; ++j)
            {
                DeckMonster slot = new DeckMonster();
                // Every empty slot holds a HaveMonster built from these fixed values, with the
                // unique number "NoNumber".
                slot.Monster = new HaveMonster(5110000, 0, "M", "NoNumber");
                // DeckNum equals the slot's position, 0 to 9.
                slot.DeckNum = j;
                deck.WaveList.Add(slot);
            }

            UserWaveDeckList.WaveDeckAll.Add(deck);
        }
    }

    public void ChangeServerState(int state)
    {
        // Casts the int directly: 0 NONE, 1 SERVERTIME, 2 DONE.
        ServerState = (SERVERSTATE)state;
    }

    public void GettedMonsterListAdd(int code)
    {
        // Keeps the list free of duplicates; adding a code that is already there does nothing.
        if (GettedMonsterList.Contains(code) == false)
            GettedMonsterList.Add(code);
    }

    /// <summary>
    /// Any code outside 2000001–2000008 gives level 0.
    /// </summary>
    public int GetUserTreasureLv(int code)
    {
        switch (code)
        {
            case 2000001: return UserHaveTreasure.KingsCrownLv;
            case 2000002: return UserHaveTreasure.KingsBladeLv;
            case 2000003: return UserHaveTreasure.GodsArrowLv;
            case 2000004: return UserHaveTreasure.HolyStaffLv;
            case 2000005: return UserHaveTreasure.RingOfSunLv;
            case 2000006: return UserHaveTreasure.HammerOfThunder;
            case 2000007: return UserHaveTreasure.LoveOfWidowSpiderLv;
            case 2000008: return UserHaveTreasure.FrozenHeartLv;
        }

        return 0;
    }

    // Codes 1..50 are level 1, 51..100 level 2, up to 701..750 at level 15; later codes stay at 15.
    public int GetUserEndlessBattleLevel(int code)
    {
        // Integer division truncates: code 51 gives 50 / 50 + 1 = 2, and code 0 gives -1 / 50 = 0,
        // so level 1.
        int level = (code - 1) / 50 + 1;

        if (level > 15)
            level = 15;

        return level;
    }

    public int GetMissionFCode(int level)
    {
        // Level 3 gives 5150003.
        return 5150000 + level;
    }

    /// <summary>
    /// Normal, Unique and Artifact only; any other grade gives 0.
    /// </summary>
    public int GetMinSoulStone(string grade)
    {
        switch (grade)
        {
            case "Normal": return 50;
            case "Unique": return 300;
            case "Artifact": return 1500;
        }

        return 0;
    }

    public int GetMaxSoulStone(string grade)
    {
        switch (grade)
        {
            case "Normal": return 100;
            case "Unique": return 600;
            case "Artifact": return 3000;
        }

        return 0;
    }

    public int GetSoulStone(string grade)
    {
        // The integer Random.Range excludes its upper bound, so the +1 makes the maximum possible:
        // Normal gives 50 to 100. An unknown grade gives Range(0, 1), which is always 0.
        return Random.Range(GetMinSoulStone(grade), GetMaxSoulStone(grade) + 1);
    }

    public void RemoveHaveMonster(string uniqueNum)
    {
        // Removes every entry with that unique number; if none matches, the list is left as it
        // was.
        UserHaveMonsterList.MonsterList.RemoveAll(m => m.MonsterUniqueNum == uniqueNum);
    }
}
