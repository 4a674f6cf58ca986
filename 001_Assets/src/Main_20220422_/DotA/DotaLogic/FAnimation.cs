// A hero plays an animation.
public class FAnimation : FDataItem
{
    public Hero hero;
    /// <summary>
    /// The animation's enum number indexes Layout_Hero.durations, so Walk and Run make the same
    /// record.
    /// </summary>
    public HeroAnimation animation;
    public bool isLoop;

    public FAnimation(Hero hero, HeroAnimation animation, bool isLoop) : base(Type.FAnimation)
    {
        this.hero = hero;
        this.animation = animation;
        this.isLoop = isLoop;
    }
}
