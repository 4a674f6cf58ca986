/// <summary>
/// Base for hero effects that decide whether a given attacker may target the hero.
/// </summary>
public abstract class TargetEffect : HeroEffect
{
    public abstract bool IsLegalAttacker(Hero attacker);
}
