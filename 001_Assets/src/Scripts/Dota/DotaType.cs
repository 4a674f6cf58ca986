// The kind of battle; sent to the server as a byte, and 99 marks the tutorial replay.
public enum DotaType
{
    Normal = 1,
    Elite = 2,
    Activity = 3,
    Prediction = 4,
    Expedition = 5,
    PVP = 6,
    GuildDota = 7,
    Replay = 8,
    Toturial = 99,
}
