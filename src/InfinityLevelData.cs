/// <summary>
/// Endless battle level: its number, its cost and its reward list.
/// </summary>
[System.Serializable]
public class InfinityLevelData
{
    public int InfinityLevel;
    public int InfinityLevelCost;
    public DungeonRewardList InfinityLevelRewardList = new DungeonRewardList();
}
