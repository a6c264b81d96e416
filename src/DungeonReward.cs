/// <summary>
/// One reward entry: a type string and an item number.
/// </summary>
[System.Serializable]
public class DungeonReward
{
    public string RewardType;
    public int RewardItem;
}
