/// <summary>
/// Unit sort keys: grade, cost or level, numbered from 1.
/// </summary>
public enum SORTUNIT
{
    GRADE = 1,
    COST = 2,
    LEVEL = 3,
}
