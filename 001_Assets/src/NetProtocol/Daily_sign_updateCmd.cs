/*
 * Binds command 64018, the sign-in update, to Daily_sign_Update_Down: the three counters without
 * the daily rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 64018 签到更新
    [Cmd(64018, typeof(Daily_sign_Update_Down), "签到更新", true)]
    public class Daily_sign_updateCmd : Command
    {
    }

    public class Daily_sign_Update_Down
    {
        public int month;
        public int today_get_reward_count;
        public int get_times;
    }
}
