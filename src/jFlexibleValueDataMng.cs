/*
 * Flexible value table; Get returns the first row with that code, or null.
 */
using System.Collections.Generic;

public class jFlexibleValueDataMng : jDataMng
{
    public List<FlexibleValueData> DataList = new List<FlexibleValueData>();

    public FlexibleValueData Get(int code)
    {
        return DataList.Find(d => d.FlexibleCode == code);
    }
}
