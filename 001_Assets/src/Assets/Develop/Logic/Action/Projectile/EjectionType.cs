// What an ejecting projectile carries from hero to hero.
public enum EjectionType
{
    Bonus,
    Debuff,
}
