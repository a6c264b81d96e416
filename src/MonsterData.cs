/// <summary>
/// One row of the monster table; its image name plus "_icon" names the unit's icon sprite.
/// </summary>
[System.Serializable]
public class MonsterData
{
    public int MonsterCode;
    public string MonsterName;
    public string MonsterImgName;
    public string Grade;
    public int Cost;
    public int AbilityCode;
}
