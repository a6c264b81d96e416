/// <summary>
/// Saved treasure levels; UserInfo.GetUserTreasureLv maps codes 2000001–2000008 onto these fields.
/// </summary>
[System.Serializable]
public class UserHaveTreasure
{
    public int KingsCrownLv;
    public int KingsBladeLv;
    public int GodsArrowLv;
    public int HolyStaffLv;
    public int RingOfSunLv;
    public int HammerOfThunder;
    public int LoveOfWidowSpiderLv;
    public int FrozenHeartLv;
}
