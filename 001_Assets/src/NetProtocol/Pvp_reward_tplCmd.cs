using Basic.Net.Protocol;

namespace NetProtocol
{
    // 17001 获取竞技场奖励
    [Cmd(17001, typeof(Pvp_reward_tplDown), "获取竞技场奖励", true)]
    public class Pvp_reward_tplCmd : Command
    {
    }
}
