using Basic.Net.Protocol;

namespace NetProtocol
{
    // 17004 获取内部公告 (公告图片)
    [Cmd(17004, typeof(AnouncementDown[]), "获取内部公告", true)]
    public class Inner_noticesCmd : Command
    {
    }
}
