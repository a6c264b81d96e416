/*
 * Treasure table; Get returns the row with that code, or null.
 */
using System.Collections.Generic;

public class jTreasureDataMng : jDataMng
{
    public List<TreasureData> DataList = new List<TreasureData>();

    public TreasureData Get(int code)
    {
        return DataList.Find(d => d.TreasureCode == code);
    }
}
