/// <summary>
/// Saved per-user account data: unit numbering, cost limit and starter package flags.
/// </summary>
[System.Serializable]
public class UserDatas
{
    public string GoogleID = string.Empty;
    public int MonsterUniqueCnt;
    /// <summary>
    /// A new user starts with 40.
    /// </summary>
    public int PossibleCost = 40;
    public string SaledStarterPackageA = "No";
    public string SaledStarterPackageB = "No";
    public string SaledStarterPackageC = "No";
    public string SaledStarterPackageD = "No";
}
