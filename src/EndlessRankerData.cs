/// <summary>
/// One ranking row built by DdbGetEndlessTopRanker: a 1-based rank, a name and a score.
/// </summary>
[System.Serializable]
public class EndlessRankerData
{
    public int EndlessRank;
    public string NickName;
    public int EndlessScore;
}
