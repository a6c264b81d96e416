/// <summary>
/// An owned monster: code, level, rank and unique number. The empty constructor leaves every field
/// at its default value, for deserialization.
/// </summary>
[System.Serializable]
public class HaveMonster
{
    public int MonsterCode;
    public int MonsterLv;
    public string MonsterRank;
    public string MonsterUniqueNum;

    public HaveMonster()
    {
    }

    public HaveMonster(int code, int lv, string rank, string uniqueNum)
    {
        MonsterCode = code;
        MonsterLv = lv;
        MonsterRank = rank;
        MonsterUniqueNum = uniqueNum;
    }
}
