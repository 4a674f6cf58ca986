using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15510 获取背包里的全部物品
    [Cmd(15510, typeof(GoodsArray[]), "获取背包信息", true)]
    public class Get_item_infoCmd : Command
    {
    }
}
