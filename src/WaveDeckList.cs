/*
 * All of the user's wave decks.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveDeckList
{
    public List<WaveDeck> WaveDeckAll = new List<WaveDeck>();
}
