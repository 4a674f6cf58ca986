/*
 * Binds command 15550, using goods, to UseGoods; RequestUseGoods sends hero id, goods id and
 * count, and the reply returns only a goods id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15550 使用物品
    [Cmd(15550, typeof(UseGoods), "使用物品", true)]
    public class Use_goodsCmd : Command
    {
    }

    public class RequestUseGoods
    {
        public int heroId;
        public int goodsId;
        public short useNum;
    }

    public class UseGoods
    {
        public int goodsId;
    }
}
