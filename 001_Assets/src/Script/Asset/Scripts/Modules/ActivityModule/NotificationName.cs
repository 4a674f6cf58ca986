// Notifications of the activity copies' panels.
public static class NotificationName
{
    /// <summary>
    /// Every value equals its constant's name; these six are the ones ActivityMediator listens for,
    /// as SHOW and HIDE pairs.
    /// </summary>
    public const string SHOW_ACTIVITY_BATTLE_PANEL = "SHOW_ACTIVITY_BATTLE_PANEL";
    public const string HIDE_ACTIVITY_BATTLE_PANEL = "HIDE_ACTIVITY_BATTLE_PANEL";
    public const string SHOW_ACTIVITY_DETAILS_PANEL = "SHOW_ACTIVITY_DETAILS_PANEL";
    public const string HIDE_ACTIVITY_DETAILS_PANEL = "HIDE_ACTIVITY_DETAILS_PANEL";
    public const string SHOW_ACTIVITY_LEVEL_PANEL = "SHOW_ACTIVITY_LEVEL_PANEL";
    public const string HIDE_ACTIVITY_LEVEL_PANEL = "HIDE_ACTIVITY_LEVEL_PANEL";
    /// <summary>
    /// ActivityModule binds this name to EnterActivityFightCmd and removes the binding on dispose.
    /// </summary>
    public const string ENTER_ACTIVITY_FIGHT = "ENTER_ACTIVITY_FIGHT";
    public const string PUSH_TOWNUI_STATE = "PUSH_TOWNUI_STATE";
    public const string POP_TOWNUI_STATE = "POP_TOWNUI_STATE";
    public const string TASK_HIDE_TARGET_PANEL = "TASK_HIDE_TARGET_PANEL";
}
