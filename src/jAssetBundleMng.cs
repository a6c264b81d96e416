/*
 * Loads the game's data tables into static managers. Init reads each JSON table from
 * Resources/Tables, parses it with LitJson into that manager's list, and sets the manager's
 * IsDone. Because the managers are static fields, code that reads them, such as SelectUseMonster
 * and the treasure price lookups, needs Init to have run first. Six plain jDataMng managers have
 * no list and are only marked done.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class jAssetBundleMng
{
    /// <summary>
    /// The object to call Init on; the managers themselves are static and shared.
    /// </summary>
    public static jAssetBundleMng Instance = new jAssetBundleMng();

    public static jMonsterDataMng MngMonsterData = new jMonsterDataMng();
    public static jUgradeDataMng MngUgradeData = new jUgradeDataMng();
    public static jMonsterAbilityDataMng MngMonsterAbilityData = new jMonsterAbilityDataMng();
    public static jTreasureDataMng MngTreasureData = new jTreasureDataMng();
    public static jTreasureAbilityDataMng MngTreasureAbilityData = new jTreasureAbilityDataMng();
    public static jInfinityLevelDataMng MngInfinityLevelData = new jInfinityLevelDataMng();
    public static jInfinityWaveDataMng MngInfinityWaveData = new jInfinityWaveDataMng();
    public static jFlexibleValueDataMng MngFlexibleValueData = new jFlexibleValueDataMng();
    public static jCouponDataMng MngCouponData = new jCouponDataMng();

    /// <summary>
    /// These are the base type with only an IsDone flag; Init marks them done without loading any
    /// table.
    /// </summary>
    public static jDataMng MngWaveData = new jDataMng();
    public static jDataMng MngItemData = new jDataMng();
    public static jDataMng MngDungeonWaveData = new jDataMng();
    public static jDataMng MngRewardBoxData = new jDataMng();
    public static jDataMng MngPvpRewardBoxData = new jDataMng();
    public static jDataMng MngPvpRankingReward = new jDataMng();

    /// <summary>
    /// Loads one table after another. A missing table (null TextAsset) or malformed JSON throws
    /// partway through, and the managers after it keep IsDone false.
    /// </summary>
    public void Init()
    {
        MngMonsterData.DataList = JsonMapper.ToObject<List<MonsterData>>(LoadTable("MonsterData"));
        MngMonsterData.IsDone = true;

        MngUgradeData.DataList = JsonMapper.ToObject<List<UpgradeData>>(LoadTable("UpgradeData"));
        MngUgradeData.IsDone = true;

        MngMonsterAbilityData.DataList = JsonMapper.ToObject<List<MonsterAbilityData>>(LoadTable("MonsterAbilityData"));
        MngMonsterAbilityData.IsDone = true;

        MngTreasureData.DataList = JsonMapper.ToObject<List<TreasureData>>(LoadTable("TreasureData"));
        MngTreasureData.IsDone = true;

        MngTreasureAbilityData.DataList = JsonMapper.ToObject<List<TreasureAbilityData>>(LoadTable("TreasureAbilityData"));
        MngTreasureAbilityData.IsDone = true;

        MngInfinityLevelData.DataList = JsonMapper.ToObject<List<InfinityLevelData>>(LoadTable("InfinityLevelData"));
        MngInfinityLevelData.IsDone = true;

        MngInfinityWaveData.DataList = JsonMapper.ToObject<List<InfinityWaveData>>(LoadTable("InfinityWaveData"));
        MngInfinityWaveData.IsDone = true;

        MngFlexibleValueData.DataList = JsonMapper.ToObject<List<FlexibleValueData>>(LoadTable("FlexibleValueData"));
        MngFlexibleValueData.IsDone = true;

        MngCouponData.DataList = JsonMapper.ToObject<List<CouponData>>(LoadTable("CouponData"));
        MngCouponData.IsDone = true;

        MngWaveData.IsDone = true;
        MngItemData.IsDone = true;
        MngDungeonWaveData.IsDone = true;
        MngRewardBoxData.IsDone = true;
        MngPvpRewardBoxData.IsDone = true;
        MngPvpRankingReward.IsDone = true;
    }

    string LoadTable(string tableName)
    {
        // The path is relative to a Resources folder and has no extension, e.g. "MonsterData"
        // loads Tables/MonsterData.
        return (Resources.Load("Tables/" + tableName) as TextAsset).text;
    }
}
