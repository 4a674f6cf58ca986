// A hero enters the field.
public class FBirth : FDataItem
{
    public Hero hero;

    public FBirth(Hero hero) : base(Type.FBirth)
    {
        this.hero = hero;
    }
}
