/// <summary>
/// Notification names shared by the announcement command, mediator and module; each value equals
/// its constant's name.
/// </summary>
public class AnnouncementNotes
{
    public const string ACTION_CLICK = "ACTION_CLICK";
    public const string CREATE_DESC = "CREATE_DESC";
    public const string SHOW_ANNOUNCEMENT_PANEL = "SHOW_ANNOUNCEMENT_PANEL";
    public const string HIDE_ANNOUNCEMENT_PANEL = "HIDE_ANNOUNCEMENT_PANEL";
    public const string SHOW_DESCVIEW_PANEL = "SHOW_DESCVIEW_PANEL";
}
