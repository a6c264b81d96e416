using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The machine side of the rank-up card game: holds a hand and plays a random card from it.
/// </summary>
public class yEmperorMachine : MonoBehaviour
{
    public int MaxRound = 1;
    public int MaxCard = 3;

    public List<yEmperorGame.CARD> Cards = new List<yEmperorGame.CARD>();

    /// <summary>
    /// A hand of cardCount cards: the special card first, citizens after it.
    /// </summary>
    public static List<yEmperorGame.CARD> Deal(yEmperorGame.CARD special, int cardCount)
    {
        List<yEmperorGame.CARD> hand = new List<yEmperorGame.CARD>();

        hand.Add(special);

        for (int i = 1; i < cardCount; ++i)
            hand.Add(yEmperorGame.CARD.CITIZEN);

        return hand;
    }

    public void DealHand(yEmperorGame.CARD special)
    {
        Cards = Deal(special, MaxCard);
    }

    public yEmperorGame.CARD PlayCard()
    {
        int index = Random.Range(0, Cards.Count);
        yEmperorGame.CARD card = Cards[index];

        Cards.RemoveAt(index);

        return card;
    }
}
