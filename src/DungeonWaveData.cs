/// <summary>
/// Wraps the dungeon's wave deck list; MenuScene loads it from dungeon.json.
/// </summary>
[System.Serializable]
public class DungeonWaveData
{
    public DungeonWaveDeckList DungeonWaveDeckList = new DungeonWaveDeckList();
}
