/// <summary>
/// Serializable coupon record: its type string plus the counts of currencies, cards and boxes that
/// it carries.
/// </summary>
[System.Serializable]
public class CouponData
{
    public string CouponType;
    public int Gold;
    public int SoulStone;
    public int Diamond;
    public int Treasure;
    public int NormalCard;
    public int UniqueCard;
    public int ArtifactCard;
    public int NormalBox;
    public int RareBox;
    public int UniqueBox;
    public int ArtifactBox;
}
