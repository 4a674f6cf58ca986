// The control effects an immunity armor can also block.
public enum ImunityTypeExt
{
    Stun,
    Silence,
    Freeze,
    Lock,
    LockHero,
    Polymorphed,
    Persuade,
    Senescent,
    InPetrifaction,
    Exile,
}
