/*
 * Endless wave table; Get returns the row with that FCode, or null.
 */
using System.Collections.Generic;

public class jInfinityWaveDataMng : jDataMng
{
    public List<InfinityWaveData> DataList = new List<InfinityWaveData>();

    public InfinityWaveData Get(int fcode)
    {
        return DataList.Find(d => d.FCode == fcode);
    }
}
