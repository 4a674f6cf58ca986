/*
 * Binds command 13103, getting a recharge order, to Recharge_Order_Down; the request sends a
 * commodity id, the reply returns a commodity id and an order id string.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13103 获取充值订单
    [Cmd(13103, typeof(Recharge_Order_Down), "获取充值订单", true)]
    public class Get_recharge_order_idCmd : Command
    {
    }

    public class Recharge_Order_Up
    {
        public int commodityId;
    }

    // 订单号, 交给计费服务付款
    public class Recharge_Order_Down
    {
        public int commodityId;
        public string orderId;
    }
}
