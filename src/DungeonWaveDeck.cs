/*
 * One wave: its deck monsters, in a list that starts empty.
 */
using System.Collections.Generic;

[System.Serializable]
public class DungeonWaveDeck
{
    public List<DungeonDeckMonster> WaveList = new List<DungeonDeckMonster>();
}
