/*
 * Binds command 13101, exchanging diamonds for copper coins, to its Coin_exchangeDown reply type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13101 钻石兑换铜钱
    [Cmd(13101, typeof(Coin_exchangeDown), "钻石兑换铜钱", true)]
    public class Coin_exchangeCmd : Command
    {
    }

    public class Coin_exchangeDown
    {
        public int lastTimes;   //已兑换的次数
        public int is_crit;     //暴击倍数
    }
}
