// How the guild takes appliers (Get_guildDown.agreeMode).
public enum GuildAgreeMode : byte
{
    Auto = 1,
    Manual = 2
}
