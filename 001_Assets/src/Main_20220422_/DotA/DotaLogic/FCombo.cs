// A combo count over a hero.
public class FCombo : FDataItem
{
    public FCombo() : base(Type.FCombo)
    {
    }
}
