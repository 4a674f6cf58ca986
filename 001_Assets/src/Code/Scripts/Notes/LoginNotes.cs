/// <summary>
/// 跟登陆有关的所有通知
/// </summary>
public class LoginNotes
{
    /// <summary>
    /// LoginMediator opens the server-select panel on this note only when none is open, and it
    /// hides the logo.
    /// </summary>
    public const string SHOW_SELECT_PANEL = "SHOW_SELECT_PANEL"; // 显示服务器选择面板
    public const string HIDE_SELECT_PANEL = "HIDE_SELECT_PANEL"; // 隐藏服务器选择面板
    public const string UPDATE_SERVER = "UPDATE_SERVER"; // 更新服务器
    public const string SHOW_LOGIN_NOTICE = "SHOW_LOGIN_NOTICE"; // 显示公告
    public const string HIDE_LOGIN_NOTICE = "HIDE_LOGIN_NOTICE"; // 隐藏公告
    /// <summary>
    /// LoginMediator sends this when the select or notice panel closes, which shows the entry
    /// view's logo again.
    /// </summary>
    public const string SHOW_LOGIN_LOGO = "SHOW_LOGIN_LOGO"; // 显示登陆的Logo
    public const string HIDE_LOGIN_LOGO = "HIDE_LOGIN_LOGO"; // 隐藏登陆的Logo
    public const string SHOW_CONNECT_FACEBOOK = "SHOW_CONNECT_FACEBOOK"; // 连接FB
    public const string HIDE_CONNECT_FACEBOOK = "HIDE_CONNECT_FACEBOOK"; // 隐藏FB
    public const string SHOW_CONNECT_GAMECENTER = "SHOW_CONNECT_GAMECENTER"; // 连接游戏中心
    public const string HIDE_CONNECT_GAMECENTER = "HIDE_CONNECT_GAMECENTER"; // 隐藏游戏中心
    public const string PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL = "PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL"; // 进入加载进度条面板
}
