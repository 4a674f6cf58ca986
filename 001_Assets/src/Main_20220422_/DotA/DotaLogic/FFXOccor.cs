// An effect takes effect.
public class FFXOccor : FDataItem
{
    public int id;

    public FFXOccor(int id) : base(Type.FFXOccor)
    {
        this.id = id;
    }
}
