using System.Collections.Generic;

public class jTreasureAbilityDataMng : jDataMng
{
    public List<TreasureAbilityData> DataList = new List<TreasureAbilityData>();

    // Both values are read at the user's current level of the treasure: the price is that of the
    // next level, the effect is the one already owned.
    public int GetTreasurePrice(string treasureName)
    {
        TreasureAbilityData data = DataList.Find(d => d.TreasureName == treasureName);

        return data.BasePrice + data.PriceStep * DB.Instance.USER.GetUserTreasureLv(data.TreasureCode);
    }

    public float GetTreasureEffect(string treasureName)
    {
        TreasureAbilityData data = DataList.Find(d => d.TreasureName == treasureName);

        return data.EffectStep * DB.Instance.USER.GetUserTreasureLv(data.TreasureCode);
    }
}
