/// <summary>
/// One treasure's price and effect steps per level, keyed by code.
/// </summary>
[System.Serializable]
public class TreasureAbilityData
{
    public int TreasureCode;
    public string TreasureName;
    public int BasePrice;
    public int PriceStep;
    public float EffectStep;
}
