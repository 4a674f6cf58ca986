/*
 * Binds command 15514 to Get_shop_timeDown, holding one ShopTime entry per shop type with a server
 * time in seconds.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15514 神秘商店等限时出现的商店上次出现的时间
    [Cmd(15514, typeof(Get_shop_timeDown), "获取商店出现时间", true)]
    public class Get_shop_timeCmd : Command
    {
    }

    public class Get_shop_timeDown
    {
        public ShopTime[] shops;
    }

    public class ShopTime
    {
        public byte shopType;
        public int time;        //出现时的服务器时间, 秒; 0 为未出现
    }
}
