using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 玩家信息的请求
/// </summary>
public class PlayerProxy : Proxy
{
    public new const string NAME = "PlayerProxy";

    // 服务器模式 (13107): 0 is a test server, where chat passes gm lines from anyone
    public int serverMode;

    public PlayerProxy()
        : base(NAME)
    {
    }

    // 头像框列表
    public void SendGetPlayerIconFrameUp()
    {
        ProtocolManager.instance.SendMessage(PackageType.GET_PLAYER_ICON_FRAME_LIST, null);
    }
}
