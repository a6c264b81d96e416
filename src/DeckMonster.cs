/// <summary>
/// Pairs an owned monster with the number of the deck it is in.
/// </summary>
[System.Serializable]
public class DeckMonster
{
    public HaveMonster Monster;
    public int DeckNum;
}
