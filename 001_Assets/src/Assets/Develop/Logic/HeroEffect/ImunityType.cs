// What an immunity armor makes a hero immune to.
public enum ImunityType
{
    None,
    Phy,
    PhysicalDamage = Phy,
    Magic,
    MagicalDamage = Magic,
    NoDuration,
}
