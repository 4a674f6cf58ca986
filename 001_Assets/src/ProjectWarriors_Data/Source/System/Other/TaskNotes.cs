/// <summary>
/// 任务相关通知名
/// </summary>
public class TaskNotes {
    /// <summary>
    /// The body is a boxed int task type, which TaskMediator keeps for later UPDATE_TASK redraws.
    /// </summary>
    public const string SHOW_TASK_PANEL = "SHOW_TASK_PANEL";
    public const string HIDE_TASK_PANEL = "HIDE_TASK_PANEL";
    public const string SHOW_ACTION_PANEL = "SHOW_ACTION_PANEL";
    public const string HIDE_ACTION_PANEL = "HIDE_ACTION_PANEL";
    public const string UPDATE_TASK = "UPDATE_TASK";
    public const string GET_TASK = "GET_TASK";
    public const string GET_ALL_TASK = "GET_ALL_TASK";
    public const string GET_SUM = "GET_SUM";
    /// <summary>
    /// This is routed to GotoCmd, whose body is an object array starting with an int array.
    /// </summary>
    public const string TASK_GOTO = "TASK_GOTO";
    public const string TASK_GOTO_PVE = "TASK_GOTO_PVE";
    public const string TASK_HIDE_TARGET_PANEL = "TASK_HIDE_TARGET_PANEL";
}
