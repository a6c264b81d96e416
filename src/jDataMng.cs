/// <summary>
/// Base of the table managers: IsDone is set once their table is loaded.
/// </summary>
public class jDataMng
{
    public bool IsDone = false;
}
