/// <summary>
/// Serializable pair of an int code and a float value.
/// </summary>
[System.Serializable]
public class FlexibleValueData
{
    public int FlexibleCode;
    public float FlexibleValue;
}
