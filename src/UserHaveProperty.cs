/// <summary>
/// Saved currency totals: gold, diamonds, soul stones and treasure points.
/// </summary>
[System.Serializable]
public class UserHaveProperty
{
    public int UserGold;
    public int UserDiamond;
    public int UserSoulStone;
    public int UserTreasurePoint;
}
