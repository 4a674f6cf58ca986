// A hero starts or stops floating.
public class FFloating : FDataItem
{
    public Hero hero;
    public bool isFloating;

    public FFloating(Hero hero, bool isFloating) : base(Type.FFloating)
    {
        this.hero = hero;
        this.isFloating = isFloating;
    }
}
