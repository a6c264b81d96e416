/*
 * One wave deck: its list of deck slots.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveDeck
{
    public List<DeckMonster> WaveList = new List<DeckMonster>();
}
