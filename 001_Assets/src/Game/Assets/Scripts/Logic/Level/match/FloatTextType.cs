// The kinds of floating text over a hero.
public enum FloatTextType
{
    Text,
    Message,
    SKILL,
    BUFF,
    Debuff,
    CRITIAL,
    Reduce,
    ORDINARY,
    INVALID,
    HealthDelta,
    CritHealthDelta,
    HP,
    HealthUp,
    Add,
    AddEnergy,
    Status,
    Miss,
}
