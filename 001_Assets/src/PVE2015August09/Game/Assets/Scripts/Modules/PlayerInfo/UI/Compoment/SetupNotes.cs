/*
    玩家信息聚集地
*/
public class SetupNotes
{

    /// <summary>
    /// 显示设置界面
    /// </summary>
    public const string SETUP_SHOW = "SETUP_SHOW";

    /// <summary>
    /// 隐藏设置界面
    /// </summary>
    public const string SETUP_HIDE = "SETUP_HIDE";



    /// <summary>
    /// 显示绑定邮箱界面
    /// </summary>
    public const string SHOW_BIND_MAIL = "SHOW_BIND_MAIL";

    /// <summary>
    /// 隐藏绑定邮箱界面
    /// </summary>
    public const string HIDE_BIND_MAIL = "HIDE_BIND_MAIL";

    /// <summary>
    /// 绑定邮箱
    /// </summary>
    public const string BIND_MAIL = "BIND_MAIL";

    /// <summary>
    /// 绑定邮箱服务器返回错误
    /// </summary>
    public const string BIND_MAIL_ERROR = "BIND_MAIL_ERROR";

    /// <summary>
    /// 找回密码
    /// </summary>
    public const string BACK_PSD = "BACK_PSD";

    /// <summary>
    /// 显示绑定邮箱成功界面
    /// </summary>
    public const string SHOW_BIND_MAIL_SUCCESS = "SHOW_BIND_MAIL_SUCCESS";

    /// <summary>
    /// 隐藏绑定邮箱成功界面
    /// </summary>
    public const string HIDE_BIND_MAIL_SUCCESS = "HIDE_BIND_MAIL_SUCCESS";

    /// <summary>
    /// 显示系统设置界面
    /// </summary>
    public const string SHOW_SYSTEM_SETING = "SHOW_SYSTEM_SETING";

    /// <summary>
    /// 隐藏系统设置界面
    /// </summary>
    public const string HIDE_SYSTEM_SETING = "HIDE_SYSTEM_SETING";

    /// <summary>
    /// 显示激活码界面
    /// </summary>
    public const string SHOW_INVITATION_CODE = "SHOW_INVITATION_CODE";

    /// <summary>
    /// 隐藏激活码界面
    /// </summary>
    public const string HIDE_INVITATION_CODE = "HIDE_INVITATION_CODE";

    /// <summary>
    /// 显示兑换码界面
    /// </summary>
    public const string SHOW_EXCHANGE_CODE = "SHOW_EXCHANGE_CODE";

    /// <summary>
    /// 隐藏兑换码界面
    /// </summary>
    public const string HIDE_EXCHANGE_CODE = "HIDE_EXCHANGE_CODE";
    
}
