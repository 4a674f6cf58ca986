/*
 * Keeps a static copy of the daily sign-in data and derives isOperate, whether the sign-in action
 * can be taken now. Init subscribes to the template, update and player-date messages. Each reply
 * recomputes isOperate. The template and update replies also store data and raise UPDATESIGNINSHOW
 * through EventManager so listeners can refresh.
 */
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

public class SignInManager
{ 
    public static SignInManager instance
    {
        get { return _instance;}
    }

    #region  Members

    private static SignInManager _instance = new SignInManager();

     public const string UPDATESIGNINSHOW = "UPDATESIGNINSHOW";

    /// <summary>
    /// Written only by _UpdateMark; it keeps its previous value until sign-in data has arrived.
    /// </summary>
    public bool isOperate = false;

    NetProtocol.Daily_sign_tplDown _dailySignData;

    #endregion

    #region  Methods

    public void Init() 
    {
       ProtocolManager.AddListener<PtAction<NetProtocol.Daily_sign_tplDown>>(17002, _OnDailySignTplDown);
       ProtocolManager.AddListener<PtAction<NetProtocol.Daily_sign_Update_Down>>(64018, _OnDailySignUpdateDown);
       ProtocolManager.AddListener<PtAction<UpdatePlayerDate_L>>(13018, _OnUpdatePlayerLongDate);
    }

    private void _OnUpdatePlayerLongDate(int errCode,UpdatePlayerDate_L down = null)
    {
        if(_dailySignData!=null)
        {
            _UpdateMark();
        }
    }
    private void _OnDailySignTplDown(int errCode,NetProtocol.Daily_sign_tplDown down = null) 
    {
        if(errCode == 0)
        {
            _dailySignData = down;
            // Sorting by id lets get_times - 1 address the latest signed day's entry in
            // _UpdateMark.
            Array.Sort(_dailySignData.daily_sign_tpl_list, (a, b) => { return a.id.CompareTo(b.id); });
        }
         // Runs and dispatches even on an error code, in which case any previously stored data is
         // used.
         _UpdateMark();
        EventManager.instance.DispatchEvent(instance,UPDATESIGNINSHOW);
    }
    private void _OnDailySignUpdateDown(int errCode,NetProtocol.Daily_sign_Update_Down down = null) 
    {
        if(errCode == 0 && _dailySignData != null)
        {
             _dailySignData.month              = down.month;
            _dailySignData.today_get_reward_count = down.today_get_reward_count;
            _dailySignData.get_times    = down.get_times;
        }
        _UpdateMark();
        EventManager.instance.DispatchEvent(instance,UPDATESIGNINSHOW);
    }

    /// <summary>
    /// Count 0 means nothing has been claimed today, so the action is open. Count 1 opens a second
    /// claim only if the last signed day's entry has a VIP requirement the player meets; for
    /// example, get_times 3 checks entry 2. Count 2 closes it, and any other count leaves the flag
    /// unchanged.
    /// </summary>
    private void _UpdateMark()
    {
          if(_dailySignData == null) return;
          int tempCount = _dailySignData.get_times;
          

        if(_dailySignData.today_get_reward_count == 0)
        {
             isOperate =true;
        }
        else if(_dailySignData.today_get_reward_count == 1)
        {
            if(tempCount >0) tempCount--;

           
            if(_dailySignData.daily_sign_tpl_list[tempCount].least_vip >0
            &&_dailySignData.daily_sign_tpl_list[tempCount].least_vip <= PlayerManager.me.playerVipLevel)
                {
                    isOperate = true;
                }
                else 
                {
                    isOperate = false;
                }
          
        }
        //领取双倍之后按钮不可点击
        else if(_dailySignData.today_get_reward_count == 2)
        {
            isOperate =false;
        }
    }
  
    #endregion


}
