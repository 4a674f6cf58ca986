using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15514 获取商店刷新时间 (登录时拉取, 打副本发现神秘商店时推送)
    [Cmd(15514, typeof(RequestShopTime), "获取商店刷新时间", true)]
    public class Get_shop_timeCmd : Command
    {
    }

    // 各限时商店 (神秘, 黑市, 星际) 出现的时间 (秒)
    public class RequestShopTime
    {
        public byte[] shopTypes;
        public int[] times;
    }
}
