/*
 * Declares command 13106 without a reply type; SeedRewardCode carries the code string.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13106 兑换礼包码
    [Cmd(13106, null, "兑换礼包码", true)]
    public class Send_reward_codeCmd : Command
    {
    }

    public class SeedRewardCode
    {
        public string rewardCode;
    }
}
