// Effects end.
public class FFXDie : FDataItem
{
    public int[] ids;

    /// <summary>
    /// Through params, one record can end one effect or several.
    /// </summary>
    public FFXDie(params int[] ids) : base(Type.FFXDie)
    {
        this.ids = ids;
    }
}
