/*
 * Binds command 15522, selling goods, to SellResult; request and result both carry a goods id and
 * a 16-bit count.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15522 出售物品
    [Cmd(15522, typeof(SellResult), "出售物品", true)]
    public class Sell_goodsCmd : Command
    {
    }

    public class SellGoods
    {
        public int goodsId;
        public short num;
    }

    public class SellResult
    {
        public int goodsId;
        public short num;
    }
}
