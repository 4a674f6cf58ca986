// A hero's animation shows or hides.
public class FAnimationActive : FDataItem
{
    public Hero hero;
    public bool isActive;

    public FAnimationActive(Hero hero, bool isActive) : base(Type.FAnimationActive)
    {
        this.hero = hero;
        this.isActive = isActive;
    }
}
