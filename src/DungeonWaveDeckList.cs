/*
 * Every wave of a dungeon, in a list that starts empty.
 */
using System.Collections.Generic;

[System.Serializable]
public class DungeonWaveDeckList
{
    public List<DungeonWaveDeck> WaveDeckAll = new List<DungeonWaveDeck>();
}
