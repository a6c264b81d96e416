/// <summary>
/// Kinds of battle: dungeon, infinity battle and PvP.
/// </summary>
public enum BATTLEKIND
{
    DUNGEON = 0,
    INFINITYBATTLE = 1,
    PVP = 2,
}
