using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 玩家信息的请求
/// </summary>
public class PlayerProxy : Proxy
{
    public new const string NAME = "PlayerProxy";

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
