// A dead hero leaves the field.
public class FBurial : FDataItem
{
    public Hero hero;

    public FBurial(Hero hero) : base(Type.FBurial)
    {
        this.hero = hero;
    }
}
