/*
 * Shows the physical-strength hint: the current clock, time to the next point and to a full bar,
 * and purchases used against the VIP allowance. Each second the coroutine adds one point per
 * UPDATE_TIME_SPACING seconds since the server's last update, caps at the maximum, and swaps
 * between the countdown and the "full" label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Basic.Util;
using NetProtocol;
using Config;
using Basic.Dispatcher;
using Basic.Connection;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using Audio = Basic.Managers.Audio;
using Timer = System.Timers.Timer;

public class PhyStrengthHintControl : MonoBehaviour {

    /// <summary>
    /// Seconds per regenerated strength point; the time formatter below treats its input as
    /// seconds.
    /// </summary>
    private const int UPDATE_TIME_SPACING = 360;

    private Layout_PhyStrengthHintControl _mLayout;
    private Layout_PhyStrengthHintControl _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PhyStrengthHintControl>();
            }
            return _mLayout;
        }
    }
    public UILabel m_labNowTime{
        get { return _layout.m_labNowTime; }
    }
    public UILabel m_labNextStrengthTime
    {
        get { return _layout.m_labNextStrengthTime; }
    }
    public UILabel m_labAllStrengthTime
    {
        get { return _layout.m_labAllStrengthTime; }
    }
    public UILabel m_labBuyStrengthNum
    {
        get { return _layout.m_labBuyStrengthNum; }
    }
    public GameObject m_ObjShowTime
    {
        get { return _layout.m_ObjShowTime; }
    }
    public UILabel m_labFullStrength
    {
        get { return _layout.m_labFullStrength; }
    }

    /// <summary>
    /// True while the countdown group is shown rather than the full label, so the two are swapped
    /// only when the state changes.
    /// </summary>
    private bool m_bShowTime;

    /// <summary>
    /// Start runs after the first OnEnable, whose coroutine has already made one pass; this hides
    /// the full label and sets the flag so the next pass applies the current state.
    /// </summary>
    void Start()
    {
        m_labFullStrength.gameObject.SetActive(false);
        m_bShowTime = true;
    }

    void OnEnable()
    {
        // The VIP table must have an entry at the player's VIP level, since it is indexed by it
        // directly.
        int nAllBuyStrengthNum = TPLManager.instance.vipTplItems[ (int)PlayerManager.me.playerVipLevel ].can_buy_phy_strength;
        int nNowBuyStrengthNum = PlayerManager.me.playerexchangePs;
        m_labBuyStrengthNum.text = nNowBuyStrengthNum.ToString() + "/" + nAllBuyStrengthNum.ToString();
        StartCoroutine(StartCalculatePs());
    }

    IEnumerator StartCalculatePs()
    {
        while (true)
        {
            //先计算体力
            int nowPhyStrength = PlayerPhysicalStrengthManager.Instance.NowServerPlayerPhyStrength;
            int maxPhyStrength = PlayerManager.me.playerMaxPhysicalStrength;
            int lastUpdateTime = PlayerPhysicalStrengthManager.Instance.LastUpdatePhyStrengthTime;

            int AddTime = (int)TimeManager.instance.GetTimeInterval(lastUpdateTime);
            if (nowPhyStrength < maxPhyStrength)
            {
                // Integer division counts whole elapsed periods only; the leftover seconds feed
                // the countdowns below.
                nowPhyStrength += AddTime / UPDATE_TIME_SPACING;
                if (nowPhyStrength >= maxPhyStrength)
                {
                    nowPhyStrength = maxPhyStrength;
                }
            }

            if (nowPhyStrength >= maxPhyStrength)
            {
                if (m_bShowTime)
                {
                    m_labFullStrength.gameObject.SetActive(true);
                    m_ObjShowTime.SetActive(false);
                    m_bShowTime = false;
                }
            }
            else
            {
                if (!m_bShowTime)
                {
                    m_labFullStrength.gameObject.SetActive(false);
                    m_ObjShowTime.SetActive(true);
                    m_bShowTime = true;
                }
                // Example: server value 10, max 20, 1000 seconds elapsed gives 12 points and 1000
                // % 360 = 280 seconds into the next, so full needs 8*360-280 = 2600, shown as
                // "00:43:20".
                int AllNeedTime = (maxPhyStrength - nowPhyStrength) * UPDATE_TIME_SPACING - AddTime % UPDATE_TIME_SPACING;
                m_labAllStrengthTime.text = ChangeTimeToString(AllNeedTime);
                // With the same numbers, 360-280 = 80 seconds remain, shown as "00:01:20".
                int nextPhyStrength = UPDATE_TIME_SPACING - AddTime % UPDATE_TIME_SPACING;
                m_labNextStrengthTime.text = ChangeTimeToString(nextPhyStrength);
            }
            //然后计算时间!
            System.DateTime NowTime = TimeManager.instance.GetNowTime();
            m_labNowTime.gameObject.SetActive(true);
            m_labNowTime.text = ChangeTimeToString(NowTime.Hour, NowTime.Minute, NowTime.Second);
            
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, each padded to two digits; hours are not
    /// wrapped at 24.
    /// </summary>
    private string ChangeTimeToString(int changeTime)
    {
        string Time = string.Empty;
        int forHour = changeTime / 3600;
        int forMin = (changeTime % 3600) / 60;
        int forSec = (changeTime % 60);
        Time = string.Format("{0}:{1}:{2}", forHour.ToString().PadLeft(2, '0'), forMin.ToString().PadLeft(2, '0'), forSec.ToString().PadLeft(2, '0'));
        return Time;
    }

    private string ChangeTimeToString(int h, int m, int s)
    {
        string Time = string.Empty;       
        Time = string.Format("{0}:{1}:{2}", h.ToString().PadLeft(2, '0'), m.ToString().PadLeft(2, '0'), s.ToString().PadLeft(2, '0'));
        return Time;
    }
}
