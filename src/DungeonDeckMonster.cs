/// <summary>
/// Pairs a dungeon monster with its deck number within a wave.
/// </summary>
[System.Serializable]
public class DungeonDeckMonster
{
    public DungeonMonster Monster;
    public int DeckNum;
}
