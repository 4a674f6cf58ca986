/// <summary>
/// 引导模块的一些通知
/// </summary>
public class GuideNotes
{
    /// <summary>
    /// Handled by GuideMediator.HandleNotification.
    /// </summary>
    public const string SHOW_TOTURIAL = "SHOW_TOTURIAL";
    public const string HIDE_TOTURIAL = "HIDE_TOTURIAL";

    /// <summary>
    /// 当前引导的 剧情已经播放完毕
    /// 通知开启下一剧情 or 关闭剧情层
    /// </summary>
    public const string OVER_TOTURIAL = "OVER_TOTURIAL";
}
