/// <summary>
/// Play modes: NONE is 0 and CHALLENGE is 1.
/// </summary>
public enum PLAYMODE
{
    NONE = 0,
    CHALLENGE = 1,
}
