// A hero is scaled.
public class FScale : FDataItem
{
    public Hero hero;
    public float scale;

    /// <summary>
    /// Keeps the hero and its new scale factor as given.
    /// </summary>
    public FScale(Hero hero, float scale) : base(Type.FScale)
    {
        this.hero = hero;
        this.scale = scale;
    }
}
