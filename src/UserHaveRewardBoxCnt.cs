/// <summary>
/// Saved counts of unopened reward boxes, one per box kind.
/// </summary>
[System.Serializable]
public class UserHaveRewardBoxCnt
{
    public int NormalBoxCnt;
    public int RareBoxCnt;
    public int UniqueBoxCnt;
    public int ArtifactBoxCnt;
}
