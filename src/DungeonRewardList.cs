/*
 * Serializable list of dungeon rewards that starts empty rather than null.
 */
using System.Collections.Generic;

[System.Serializable]
public class DungeonRewardList
{
    public List<DungeonReward> RewardList = new List<DungeonReward>();
}
