/*
 * Binds command 17003, fetching in-game announcements, to an array of AnouncementDown rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 17003 获取游戏内公告
    [Cmd(17003, typeof(AnouncementDown[]), "获取公告", true)]
    public class AnouncementCmd : Command
    {
    }

    public class AnouncementDown
    {
        public string pic_url;
        public int pic_position;    //排序位置
    }
}
