// The activity copies, by the type id the server uses (27000).
public enum ActivityType
{
    Ragnarok = 1,
    Curse = 2,
    Caverns = 3,
    Galaxyroad = 4,
    Valkyrie = 5,
}
