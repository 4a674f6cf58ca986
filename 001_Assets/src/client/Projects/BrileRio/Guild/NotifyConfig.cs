// Names of the notifications the guild's views send.
public class NotifyConfig
{
    /// <summary>
    /// The first three constants are literal names, each equal to its identifier.
    /// </summary>
    public const string PUSH_TOWNUI_STATE = "PUSH_TOWNUI_STATE";
    public const string POP_TOWNUI_STATE = "POP_TOWNUI_STATE";
    public const string SHOW_SHOP = "SHOW_SHOP";
    /// <summary>
    /// The remaining constants are the same strings as their GuildNotes counterparts, so either
    /// name reaches the same listener.
    /// </summary>
    public const string QUIT_GUILD = GuildNotes.QUIT_GUILD;
    public const string GUILD_FIGHT_INFO = GuildNotes.GUILD_FIGHT_INFO;
    public const string PUBLIC_NOTICE = GuildNotes.PUBLIC_NOTICE;
    public const string HIDE_GUILD_MAIN_VIEW = GuildNotes.HIDE_GUILD_MAIN_VIEW;
    public const string SHOW_GUILD_SETTINGS = GuildNotes.SHOW_GUILD_SETTINGS;
}
