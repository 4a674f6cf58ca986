using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15521 刷新商店
    [Cmd(15521, null, "刷新商店", true)]
    public class Refresh_shop_commodityCmd : Command
    {
    }
}
