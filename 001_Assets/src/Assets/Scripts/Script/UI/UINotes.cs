public class UINotes
{
    /// <summary>
    /// 联网断开显示，用于重新连接按钮
    /// </summary>
    public const string SHOW_OFFLINE = "SHOW_OFFLINE";
    /// <summary>
    /// 密保卡申请提示
    /// </summary>
    public const string SHOW_PSD_SEND = "SHOW_PSD_SEND";
    
    /// <summary>
    /// The notification body is the message string shown in the alert.
    /// </summary>
    public const string SHOW_ALERT = "SHOW_ALERT";
}
