// A hero's animation; the value indexes Layout_Hero.durations and the name is the skeleton animation's.
public enum HeroAnimation
{
    Idle = 0,
    idle = Idle,
    Run = 1,
    Walk = Run,
    Attack = 2,
    attack = Attack,
    Hurt = 3,
    Die = 4,
    Victory = 5,
    RestoreVital = 6,
    Back = 7,
    Snore = 8,
    Turnback = 9,
    See = 10,
    STATIC = 11,
    Drink = 12,
}
