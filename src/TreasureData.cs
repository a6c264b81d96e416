/// <summary>
/// Links a treasure's code and name to its ability code.
/// </summary>
[System.Serializable]
public class TreasureData
{
    public int TreasureCode;
    public string TreasureName;
    public int AbilityCode;
}
