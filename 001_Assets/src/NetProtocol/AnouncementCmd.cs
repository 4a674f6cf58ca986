using Basic.Net.Protocol;

namespace NetProtocol
{
    // 17003 获取公告
    [Cmd(17003, null, "获取公告", true)]
    public class AnouncementCmd : Command
    {
    }
}
