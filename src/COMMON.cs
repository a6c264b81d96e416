/*
 * Static helpers that turn unit codes and grade strings into owned-monster records, names,
 * localization keys, sprite names and numbers.
 */
using System.Collections.Generic;

public static class COMMON
{
    public static HaveMonster UnitCodeToMonsterdata(UNITCODE code, string rank, string uniqueNum)
    {
        // A new monster always starts at level 1.
        return new HaveMonster((int)code, 1, rank, uniqueNum);
    }

    public static string UnitCodeToName(UNITCODE code)
    {
        return jAssetBundleMng.MngMonsterData.Get((int)code).MonsterName;
    }

    public static string UnitCodeToNameKey(UNITCODE code)
    {
        return "Unit " + UnitCodeToName(code);
    }

    public static string RankImgName(string rank)
    {
        return "ui_rank_" + rank;
    }

    public static List<T> CopyList<T>(List<T> list)
    {
        return new List<T>(list);
    }

    /// <summary>
    /// Normal is 30, Unique 40 and Artifact 50; any other grade gives 0.
    /// </summary>
    public static int GetGradeMaxLevel(string grade)
    {
        switch (grade)
        {
            case "Normal": return 30;
            case "Unique": return 40;
            case "Artifact": return 50;
        }

        return 0;
    }

    public static string GetMonsterRank()
    {
        // Always gives rank "D".
        return "D";
    }

    public static int ParseGradeToNumber(string grade)
    {
        // Normal is 1, Unique 2 and Artifact 3; any other grade, null included, gives 0.
        switch (grade)
        {
            case "Normal": return 1;
            case "Unique": return 2;
            case "Artifact": return 3;
        }

        return 0;
    }
}
