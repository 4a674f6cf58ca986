using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13107 获取服务器模式
    [Cmd(13107, null, "获取服务器模式", true)]
    public class Get_server_modeCmd : Command
    {
    }
}
