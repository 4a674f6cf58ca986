/// <summary>
/// Adjusts a value only for the matching property, as value + baseValue + deltaByLv × levelIndex:
/// 100 + 10 + 5 × 2 gives 120.
/// </summary>
public class ActionPropertyEffect : ActionEffect
{
    public HeroProperty property;
    public int baseValue;
    public int deltaByLv;

    public int Change(HeroProperty property, int value)
    {
        if (this.property != property)
        {
            return value;
        }
        return ((value + this.baseValue) + (this.deltaByLv * base.mHeroAction.levelIndex));
    }
}
