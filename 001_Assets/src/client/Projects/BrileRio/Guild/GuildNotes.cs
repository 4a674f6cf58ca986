/// <summary>
/// String constants naming the guild feature's PureMVC notifications, each equal to its own
/// identifier. Request names such as GET_ALL_GUILD_LIST, JOIN_GUILD or GUILD_RANK are mapped to
/// commands in GuildModule. Reply and display names ending in _DATA or _SUCCESS, or starting with
/// SHOW_, HIDE_ or UPDATE_, are names GuildMediator listens for. Both classes often write the same
/// names as string literals, so changing a value here does not change those literal uses.
/// </summary>
public class GuildNotes
{
    /// <summary>
    /// Handled by GuildInfoCmd; the reply SHOW_ALL_GUILD_LIST makes an open enter panel reload its
    /// list.
    /// </summary>
    public const string GET_ALL_GUILD_LIST = "GET_ALL_GUILD_LIST";
    
    public const string SHOW_ALL_GUILD_LIST = "SHOW_ALL_GUILD_LIST";

    public const string GUILD_RANK = "GUILD_RANK";

    /// <summary>
    /// GuildMediator re-dispatches this reply's Guild_rankDown array as the GuildManager.GUILD_RANK
    /// event.
    /// </summary>
    public const string GUILD_RANK_DATA = "GUILD_RANK_DATA";

    public const string GUILD_ACTIVITY_RANK = "GUILD_ACTIVITY_RANK";

    public const string GUILD_ACTIVITY_RANK_DATA ="GUILD_ACTIVITY_RANK_DATA";

    public const string GET_GUILD_INFO = "GET_GUILD_INFO";

    public const string GUILD_MEMEBERS = "GUILD_MEMEBERS";

    public const string APPLIED_GUILDS_DATA = "APPLIED_GUILDS_DATA";

    public const string APPLIED_MEMBER_DATA = "APPLIED_MEMBER_DATA";

    /// <summary>
    /// Mapped to GuildUserCmd in GuildModule.
    /// </summary>
    public const string GUILD_ONESELF_INFO = "GUILD_ONESELF_INFO";

    public const string GUILD_PLAYER_RANK = "GUILD_PLAYER_RANK";

    public const string GUILD_PLAYER_RANK_DATA = "GUILD_PLAYER_RANK_DATA";

    public const string BE_REMOVED_FROM_GUILD = "BE_REMOVED_FROM_GUILD";

    public const string GUILD_PLAYER_INFO = "GUILD_PLAYER_INFO";

    public const string JOIN_GUILD = "JOIN_GUILD";

    /// <summary>
    /// JOIN_GUILD_SUCCESS, JOIN_GUILD_FAILED and CANEL_JOIN_GUILD_SUCCESS reach the enter panel
    /// only while it is open.
    /// </summary>
    public const string JOIN_GUILD_SUCCESS = "JOIN_GUILD_SUCCESS";

    public const string JOIN_GUILD_FAILED = "JOIN_GUILD_FAILED";

    public const string CANEL_JOIN_GUILD = "CANEL_JOIN_GUILD";

    public const string CANEL_JOIN_GUILD_SUCCESS = "CANEL_JOIN_GUILD_SUCCESS";

    public const string CREAT_GUILD = "CREAT_GUILD";

    public const string QUIT_GUILD = "QUIT_GUILD";

    /// <summary>
    /// QUIT_GUILD_SUCCESS closes the main view and removes GuildModule.
    /// </summary>
    public const string QUIT_GUILD_SUCCESS = "QUIT_GUILD_SUCCESS";

    public const string TRANSFER_GUILD = "TRANSFER_GUILD";

    public const string DELETE_GUILD_MEMBERS = "DELETE_GUILD_MEMBERS";

    public const string ADD_GUILD_MEMBERS = "ADD_GUILD_MEMBERS";

    public const string SET_GUILD_MANAGER = "SET_GUILD_MANAGER";

    public const string CANCEL_GUILD_MANAGER = "CANCEL_GUILD_MANAGER";


    public const string GET_APPLIED_MEMBER = "GET_APPLIED_MEMBER";

    public const string REFUSAL_GUILD_MEMBER = "REFUSAL_GUILD_MEMBER";

    /// <summary>
    /// Its body is a Guild_player_infoDown, which opens a new member-info panel.
    /// </summary>
    public const string GEI_GUILD_PLAYER_INFO = "GEI_GUILD_PLAYER_INFO";

    /// <summary>
    /// Sent with body (byte)0 by GuildMediator after a guild fight ends.
    /// </summary>
    public const string GUILD_FIGHT_INFO = "GUILD_FIGHT_INFO";

    public const string GUILD_FIGHT_INFO_DATA = "GUILD_FIGHT_INFO_DATA";

    public const string GUILD_FIGHT_OFFENIVE = "GUILD_FIGHT_OFFENIVE";

	public const string GUILD_FIGHT_REWARD = "GUILD_FIGHT_REWARD";
	
    public const string FIGHT_STATISTICS = "FIGHT_STATISTICS";

    public const string FIGHT_STATISTICS_DATA = "FIGHT_STATISTICS_DATA";

	public const string GET_GUILD_FIGHT_VIDEO = "GET_GUILD_FIGHT_VIDEO";

    public const string PUBLIC_NOTICE = "PUBLIC_NOTICE";

    public const string HIDE_GUILD_MAIN_VIEW = "HIDE_GUILD_MAIN_VIEW";

    /// <summary>
    /// Closes the main view but keeps the module registered, after setting
    /// GuildProxy.isWaitingForFightInfo.
    /// </summary>
    public const string HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT = "HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT";

    public const string UPDATE_GUILD_POWER = "UPDATE_GUILD_POWER";

    public const string GET_GUILD_FIGHT_TIME = "GET_GUILD_FIGHT_TIME";

    public const string SET_GUILD_APPLY_MODE = "SET_GUILD_APPLY_MODE";

    public const string GOTO_PRIVATE_CHAT = "GOTO_PRIVATE_CHAT";

    /// <summary>
    /// These four names all act on a single editor panel held in GuildMediator; SHOW creates it,
    /// UPDATE and CHANGE refresh it, and HIDE recycles it.
    /// </summary>
    public const string SHOW_EDITOR_GUILD_FIGHT_TEAM = "SHOW_EDITOR_GUILD_FIGHT_TEAM";
    public const string UPDATE_EDITOR_GUILD_FIGHT_TEAM = "UPDATE_EDITOR_GUILD_FIGHT_TEAM";
    public const string HIDE_EDITOR_GUILD_FIGHT_TEAM = "HIDE_EDITOR_GUILD_FIGHT_TEAM";
    public const string CHANGE_EDITOR_GUILD_TEAM_STATE = "CHANGE_EDITOR_GUILD_TEAM_STATE";

    /// <summary>
    /// The SHOW_GUILD_INFO_PANEL body must be a Get_guildDown, because the mediator casts it
    /// directly.
    /// </summary>
    public const string SHOW_GUILD_INFO_PANEL = "SHOW_GUILD_INFO_PANEL";
    public const string HIDE_GUILD_INFO_PANEL = "HIDE_GUILD_INFO_PANEL";
    /// <summary>
    /// The body must be a GetPlayerRobInfoDown, because the mediator casts it directly.
    /// </summary>
    public const string SHOW_GUILD_ROB_PLAYER_INFO_PANEL = "SHOW_GUILD_ROB_PLAYER_INFO_PANEL";
    public const string SHOW_GUILD_MANAGER_LIST = "SHOW_GUILD_MANAGER_LIST";
    public const string SHOW_GUILD_SETTINGS = "SHOW_GUILD_SETTINGS";
    public const string SHOW_GUILD_MOTIFY_ICON = "SHOW_GUILD_MOTIFY_ICON";
    /// <summary>
    /// The body must be a boxed int page index, which the mediator passes to the main view.
    /// </summary>
    public const string UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX = "UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX";
}
