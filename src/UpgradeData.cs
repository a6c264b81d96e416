/// <summary>
/// Upgrade cost row: base amount plus a per-level amount, keyed by type.
/// </summary>
[System.Serializable]
public class UpgradeData
{
    public string UpgradeType;
    public int BaseAmount;
    public int LevelAmount;
}
