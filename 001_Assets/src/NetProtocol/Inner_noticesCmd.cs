using Basic.Net.Protocol;

namespace NetProtocol
{
    // 17004 获取内部公告 (公告图片)
    [Cmd(17004, typeof(AnouncementDown[]), "获取内部公告", true)]
    public class Inner_noticesCmd : Command
    {
    }

    // 一张公告图: 图片地址 (相对 GameConfig.HOST) 和排序位置
    public class AnouncementDown
    {
        public string pic_url;
        public int pic_position;
    }
}
