/*
 * Currency amounts plus card code and rank lists for each grade. Every list starts empty, so
 * adding to one needs no null check.
 */
using System.Collections.Generic;

[System.Serializable]
public class GetRewardBoxData
{
    public int GetGold;
    public int GetSoulStone;
    public int GetDiamond;
    public int GetTreasure;
    public List<int> NormalCardCodeList = new List<int>();
    public List<string> NormalCardRankList = new List<string>();
    public List<int> UniqueCardCodeList = new List<int>();
    public List<string> UniqueCardRankList = new List<string>();
    public List<int> ArtifactCardCodeList = new List<int>();
    public List<string> ArtifactCardRankList = new List<string>();
}
