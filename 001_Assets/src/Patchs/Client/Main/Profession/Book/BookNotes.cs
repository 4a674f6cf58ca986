/// <summary>
/// Holds the notification names used by the book module; each constant's value equals its own
/// identifier. BOOK_GOTO_CHAPTER_FIRST, BOOK_GOTO_CHAPTER_TURN and BOOK_GOTO_CHAPTER_FIXED are used
/// as the notification Type under BOOK_GOTO_CONTENT and not as names of their own.
/// </summary>
public class BookNotes
{
    public const string BOOK_TOPAGE = "BOOK_TOPAGE";//去往主界面
    public const string BOOK_PAGING = "BOOK_PAGING";
    public const string BOOK_PAGED = "BOOK_PAGED";
    public const string BOOK_UPDATE = "BOOK_UPDATE";
    public const string BOOK_ACTIVITY_UPDATE = "BOOK_ACTIVITY_UPDATE";
    public const string BOOK_GUILD_EXPEDITION_UPDATE = "BOOK_GUILD_EXPEDITION_UPDATE";
    public const string BOOK_QUIT = "BOOK_QUIT";
    public const string BOOK_GOTO_CONTENT = "BOOK_GOTO_CONTENT";
    /// <summary>
    /// The three names on this line and the next two are read by CmdGotoContent from
    /// notification.Type.
    /// </summary>
    public const string BOOK_GOTO_CHAPTER_TURN = "BOOK_GOTO_CHAPTER_TURN";
    public const string BOOK_GOTO_CHAPTER_FIRST = "BOOK_GOTO_CHAPTER_FIRST";
    public const string BOOK_GOTO_CHAPTER_FIXED = "BOOK_GOTO_CHAPTER_FIXED";
    public const string BOOK_ENTER_COPY_FIGHT = "BOOK_ENTER_COPY_FIGHT";
    public const string BOOK_WIPE_COPY = "BOOK_WIPE_COPY";
    public const string BOOK_UPDATE_ELITE = "BOOK_UPDATE_ELITE";
    public const string BOOK_UPDATE_ORDINARY = "BOOK_UPDATE_ORDINARY";
    /// <summary>
    /// The body is an optional BookChapter; with null, the mediator keeps any chapter it stored
    /// earlier.
    /// </summary>
    public const string SHOW_BOOK_AGAIN = "SHOW_BOOK_AGAIN";

    /// <summary>
    /// The body is a boxed DotaType.
    /// </summary>
    public const string SHOW_BATTLE_PANEL = "SHOW_BATTLE_PANEL";
    public const string HIDE_BATTLE_PANEL = "HIDE_BATTLE_PANEL";

    //////////////////新手引导//////////////////
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL";
    /// <summary>
    /// These four names make BookMediator call OnTurnClick1 to OnTurnClick4 on the battle chapter
    /// panel.
    /// </summary>
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4";
    //////////////////新手引导//////////////////

    public const string SHOW_BATTLE_LEVEL_PANEL = "SHOW_BATTLE_LEVEL_PANEL";
    public const string HIDE_BATTLE_LEVEL_PANEL = "HIDE_BATTLE_LEVEL_PANEL";

    public const string GET_NEXT_CHAPTER = "GET_NEXT_CHAPTER";
    public const string GET_PRE_CHAPTER = "GET_PRE_CHAPTER";

    public const string SHOW_NEXT_CHAPTER = "SHOW_NEXT_CHAPTER";
    public const string SHOW_PRE_CHAPTER = "SHOW_PRE_CHAPTER";
    public const string GOTO_APPOINT_CHAPTER = "GOTO_APPOINT_CHAPTER";
    /// <summary>
    /// The body is an object[] holding a turn id and a BattlePanel.IsShowAgain callback.
    /// </summary>
    public const string GOTO_TURN = "GOTO_TURN";
    /// <summary>
    /// Sent by BookProxy when BookManager raises its UPDATE_CHAPTER event.
    /// </summary>
    public const string UPDATE_CHAPTER = "UPDATE_CHAPTER";
    public const string STORE_BATTLE_PANEL_INFO = "STORE_BATTLE_PANEL_INFO";
}
