/// <summary>
/// Store identifiers: GOOGLE is 0 and ONESTORE is 1.
/// </summary>
public enum DEVICESTORE
{
    GOOGLE = 0,
    ONESTORE = 1,
}
