// A hero changes form.
public class FMorph : FDataItem
{
    public FMorph() : base(Type.FMorph)
    {
    }
}
