/*
 * Endless level table; GetLevelInfo returns the first matching level row, or null.
 */
using System.Collections.Generic;

public class jInfinityLevelDataMng : jDataMng
{
    public List<InfinityLevelData> DataList = new List<InfinityLevelData>();

    public InfinityLevelData GetLevelInfo(int level)
    {
        return DataList.Find(d => d.InfinityLevel == level);
    }
}
