/*
 * Binds command 17002, the month's sign-in table, to Daily_sign_tplDown: the month's counters and
 * one Daily_sign_tpl_list row per day.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 17002 获取每月签到
    [Cmd(17002, typeof(Daily_sign_tplDown), "获取每月签到", true)]
    public class Daily_sign_tplCmd : Command
    {
    }

    public class Daily_sign_tplDown
    {
        /// <summary>
        /// These three counters match the fields of Daily_sign_Update_Down and
        /// Daily_sign_reward_tplDown.
        /// </summary>
        public int month;
        public int today_get_reward_count;  //今天领取的次数
        public int get_times;               //本月已签到的天数
        public Daily_sign_tpl_list[] daily_sign_tpl_list;
    }

    // 每一天的签到奖励
    public class Daily_sign_tpl_list
    {
        public int id;          //第几天
        public int type;        //0 普通, 其它 VIP 双倍
        public int good_id;
        public int num;
        public int least_vip;
    }
}
