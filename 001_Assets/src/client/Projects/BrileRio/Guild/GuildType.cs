// The guild fight's state (Guild_fight_infoDown.type), as GuildManager.GuildFightType.
public enum GuildType : byte
{
    NotStarted = 1,
    NoOpponent = 2,
    Expedition = 3,
    End = 4,
    CreatedToday = 5
}
