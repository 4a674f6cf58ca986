using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15140 服务器推送背包变化: 每种物品变化后的数量, 0 为没有了
    [Cmd(15140, typeof(GoodsArray[]), "背包变化", true)]
    public class Backpack_changeCmd : Command
    {
    }
}
