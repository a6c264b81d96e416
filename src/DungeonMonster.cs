/// <summary>
/// A dungeon enemy entry; it converts to a HaveMonster whose unique number is "DungeonMonster".
/// </summary>
[System.Serializable]
public class DungeonMonster
{
    public int MonsterCode;
    public int MonsterLv;
    public string MonsterRank;

    public HaveMonster ConvertToHaveMonster()
    {
        return new HaveMonster(MonsterCode, MonsterLv, MonsterRank, "DungeonMonster");
    }
}
