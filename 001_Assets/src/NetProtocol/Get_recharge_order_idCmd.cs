using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13103 获取充值订单
    [Cmd(13103, null, "获取充值订单", true)]
    public class Get_recharge_order_idCmd : Command
    {
    }

    public class Recharge_Order_Up
    {
        public int commodityId;
    }
}
