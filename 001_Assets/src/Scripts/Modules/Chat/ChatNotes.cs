using System;
namespace com.BelleNix.Chat{
/// <summary>
/// Chat notes define class.
/// </summary>
public class ChatNotes {
    /// <summary>
    /// Shows the chat panel.
    /// </summary>
    public const String SHOW_CHAT_PANEL = "SHOW_CHAT_PANEL";


    /// <summary>
    /// Hides the chat panel.
    /// </summary>
    public const String HIDE_CHAT_PANEL = "HIDE_CHAT_PANEL";


    /// <summary>
    /// Updates the news.
    /// </summary>
    public const String UPDATE_NEWS = "UPDATE_NEWS";

    /// <summary>
    /// ChatMoudule maps this note to ChatCmd. Its body must be a Get_msgDown, and handling it
    /// starts a fight data request.
    /// </summary>
    public const String SHARE_REWARD = "SHARE_REWARD";

    /// <summary>
    /// 开始私聊
    /// </summary>
    public const string START_PRIVATE_CHAT = "START_PRIVATE_CHAT";

    /// <summary>
    /// 显示聊天玩家信息
    /// </summary>
    public const string SHOW_CHAT_PLAYER_INFO = "SHOW_CHAT_PLAYER_INFO";

    /// <summary>
    /// 隐藏聊天玩家信息
    /// </summary>
    public const string HIDE_CHAT_PLAYER_INFO = "HIDE_CHAT_PLAYER_INFO";

    /// <summary>
    /// 有新的私聊信息
    /// </summary>
    public const string HAS_NEW_PRIVATE_CHAT = "HAS_NEW_PRIVATE_CHAT";

    /// <summary>
    /// 更新私聊界面
    /// </summary>
    public const string UPDATE_PRIVATE_CHAT = "UPDATE_PRIVATE_CHAT";

    /// <summary>
    /// 弹出录像界面
    /// </summary>
    public const string SHOW_FIGHT_REPLAY_PANEL = "SHOW_FIGHT_REPLAY_PANEL";
}
}
