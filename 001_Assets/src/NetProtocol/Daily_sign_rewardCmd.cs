/*
 * Binds command 64014, claiming the sign-in reward, to Daily_sign_reward_tplDown: the monthly
 * counters plus one good and its count.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 64014 领取签到奖励
    [Cmd(64014, typeof(Daily_sign_reward_tplDown), "领取签到奖励", true)]
    public class Daily_sign_rewardCmd : Command
    {
    }

    public class Daily_sign_reward_tplDown
    {
        public int month;
        public int today_get_reward_count;
        public int get_times;
        public int good_id;
        public int count;
    }
}
