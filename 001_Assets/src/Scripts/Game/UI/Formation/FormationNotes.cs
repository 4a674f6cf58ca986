/// <summary>
/// Notification names sent by FormationProxy and handled by FormationMediator; each value equals
/// its name.
/// </summary>
public class FormationNotes
{
    public const string TEAM_FULL = "TEAM_FULL";
    public const string TEAM_UPDATE = "TEAM_UPDATE";
    public const string TEAM_CHANGE = "TEAM_CHANGE";
    public const string TEAM_RESET = "TEAM_RESET";
    public const string SHOW_TEAMER = "SHOW_TEAMER";
}
