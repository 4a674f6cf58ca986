// A hero's animation changes speed.
public class FAnimationTimeScale : FDataItem
{
    public Hero hero;
    public float timeScale;

    /// <summary>
    /// Carries the hero and its new animation speed; the base constructor fixes the record type.
    /// </summary>
    public FAnimationTimeScale(Hero hero, float timeScale) : base(Type.FAnimationTimeScale)
    {
        this.hero = hero;
        this.timeScale = timeScale;
    }
}
