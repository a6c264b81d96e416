/// <summary>
/// Menu states: NONE is 0 and WAVE is 1.
/// </summary>
public enum NOWMENU
{
    NONE = 0,
    WAVE = 1,
}
