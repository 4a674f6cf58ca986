/*
 * Holds the sign-in data shared by the panels and exchanges messages with the server for them. The
 * request methods send messages 17002, 64014 and 64018 with no body. Replies arrive through
 * listeners added in OnRegister and removed in OnRemove; they update the stored data and send
 * notifications that SignMediator turns into panel refreshes or the reward popup.
 */
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SignInProxy : Proxy
{
    #region  Members

    public static string NAME = "SignInProxy";

    /// <summary>
    /// Month template plus progress, with its list kept sorted by id so get_times can index into
    /// it. It stays null until the first successful 17002 reply.
    /// </summary>
    public NetProtocol.Daily_sign_tplDown dailySignData;

    /// <summary>
    /// Latest claim reply, read by GetSignInRewardPanel; it is set before the notification that
    /// opens that panel.
    /// </summary>
    public NetProtocol.Daily_sign_reward_tplDown daily_sign_reward_tplDown;

    #endregion

    #region Methods

    public SignInProxy() : base(NAME){}

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<NetProtocol.Daily_sign_tplDown>>(17002, _OnDailySignTplDown);
        ProtocolManager.AddListener<PtAction<NetProtocol.Daily_sign_reward_tplDown>>(64014, _OnDailySignRewardDown);
       ProtocolManager.AddListener<PtAction<NetProtocol.Daily_sign_Update_Down>>(64018, _OnDailySignUpdateDown);
    }
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Daily_sign_tplDown>>(17002, _OnDailySignTplDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Daily_sign_reward_tplDown>>(64014, _OnDailySignRewardDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Daily_sign_Update_Down>>(64018, _OnDailySignUpdateDown);
    }

    #endregion

    #region Signal handlers
    
    private void _OnDailySignUpdateDown(int errCode,NetProtocol.Daily_sign_Update_Down down = null)
    {
        if(errCode == 0)
        {
           
            // With no template there is nothing to patch, so the full template is requested and
            // the refresh waits for that reply.
            if(dailySignData == null)
            {
                GetDailySignTpl();
                return;
            }
            // A new month needs that month's template. The progress fields below are still applied
            // now, and the template reply later replaces the whole object.
            if(down.month !=dailySignData.month)
            {
                GetDailySignTpl();
            }

             dailySignData.month              = down.month;
            dailySignData.today_get_reward_count = down.today_get_reward_count;
            dailySignData.get_times    = down.get_times;
            SendNotification(SignInNote.UPDATE_SIGNIN_PANEL);
            SendNotification("UPDATE_SIGNINMONTH");
        }
    }
    private void _OnDailySignTplDown(int errCode,NetProtocol.Daily_sign_tplDown down = null) 
    {
        if(errCode == 0)
        {
            dailySignData = down;
           Array.Sort(dailySignData.daily_sign_tpl_list, (a, b) => { return a.id.CompareTo(b.id); });
            SendNotification(SignInNote.UPDATE_SIGNIN_PANEL);
            SendNotification("UPDATE_SIGNINMONTH");
        }
    }
    private void _OnDailySignRewardDown(int errCode,NetProtocol.Daily_sign_reward_tplDown down = null)
    {
        if(errCode == 0)
        {
            Log.Debug("获取每日奖励");
            daily_sign_reward_tplDown = down;
            SendNotification(SignInNote.SHOW_GET_SIGNIN_REWARD_PANEL);
        }
        else
        {
            // Errors are only logged; no notification is sent, so the reward popup does not open.
            Log.Debug("显示领取错误");

        }
    }

    #endregion
    /// <summary>
    /// Request Datas from server side
    /// </summary>
    public void GetDailySignTpl()
    {
        ProtocolManager.instance.SendMessage(17002, null); 
    }
    /// <summary>
    /// Get Sign In Reward
    /// </summary>
    public void GetDailySignReward()
    {
         Log.Debug("发送获取每日奖励");
         
        ProtocolManager.instance.SendMessage(64014, null); 
    }
    public void UpdateDailySignData()
    {
        ProtocolManager.instance.SendMessage(64018, null); 
    }
}
