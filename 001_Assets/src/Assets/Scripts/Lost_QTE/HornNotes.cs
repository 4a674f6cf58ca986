/// <summary>
/// Names used for horn facade notifications and for the proxy's EventManager event.
/// </summary>
public class HornNotes
{
    public const string SYSTEM_NOTICE = "SYSTEM_NOTICE";
    public const string SHOW_HORN_PANEL = "SHOW_HORN_PANEL";
}
