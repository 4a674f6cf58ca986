using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15514 获取商店刷新时间
    [Cmd(15514, null, "获取商店刷新时间", true)]
    public class Get_shop_timeCmd : Command
    {
    }
}
