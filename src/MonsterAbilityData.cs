/// <summary>
/// Stats for one ability code: HP, AP, SP, move speed, HPUp and APUp.
/// </summary>
[System.Serializable]
public class MonsterAbilityData
{
    public int AbilityCode;
    public float HP;
    public float AP;
    public float SP;
    public float MoveSpeed;
    public float HPUp;
    public float APUp;
}
