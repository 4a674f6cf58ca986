using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13100 钻石兑换体力
    [Cmd(13100, null, "钻石兑换体力", true)]
    public class Phy_strength_exchangeCmd : Command
    {
    }
}
