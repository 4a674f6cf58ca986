/*
 * A pop-up for an activity that is closed today. It shows the level name, the description, the
 * open weekdays and the rewards. Rewards come from the caller or, when none are given, from
 * ActivityProxy.GetActivityReward for the level name. A click on the mask returns the panel to the
 * pool.
 */
using Basic.Managers;
using Config;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class ActivityNoticePanel : Panel
{
    private Layout_ActivityNoticePanel _mLayout;
    private Layout_ActivityNoticePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ActivityNoticePanel>();
            }
            return _mLayout;
        }
    }

    public UILabel txtDes
    {
        get
        {
            return _layout.txtDes;
        }
    }
    public UILabel txtOpenDay
    {
        get
        {
            return _layout.txtOpenDay;
        }
    }
    public UILabel txtLevelName
    {
        get
        {
            return _layout.txtLevelName;
        }
    }

    public Phalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }
 
    public ActivityProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += new UIEventListener.VoidDelegate(_OnMaskClick);
    }

    protected override void _Dispose()
    {
        // Removing a new delegate instance still works, because delegates with the same target and
        // method compare equal.
        Pool.GetComponent<UIEventListener>(Mask).onClick -= new UIEventListener.VoidDelegate(_OnMaskClick);
    }

    private void _OnMaskClick(GameObject go)
    {
        Pool.Recycle(gameObject);
    }
    private StringBuilder _strBuilder;
    /// <summary>
    /// Each open day becomes the week_day_N text. Days are joined with commas, and a space follows
    /// the last; for example, two days give "A,B ". The result is then put into the
    /// activity_level_open_day_notice text.
    /// </summary>
    public void UpdateActivityNoticePanel(string des,List<Week> openDay,string levelName ,List<int> reward = null)
    {
        txtLevelName.text = levelName;
        txtDes.text = des;
        _strBuilder = new StringBuilder();
        for (int i = 0; i < openDay.Count; i++)
        {
            _strBuilder.Append(OTManager.Get("week_day_"+((int)openDay[i]).ToString()));
            if (i!=openDay.Count -1)
            {
                _strBuilder.Append(",");
            }
            else
            {
                _strBuilder.Append(" ");
            }
        }
        txtOpenDay.text = OTManager.Get("activity_level_open_day_notice", _strBuilder.ToString());
        if (reward == null)
        {
            // A null reward list means the rewards are looked up from the proxy by level name.
            reward = proxy.GetActivityReward(levelName);
        }
        phalanx.Reset(1, reward.Count, reward.Count);
        // The loop runs to phalanx.maxItemCount but reads reward[i], so that count must match
        // reward.Count after Reset.
        for (int i = 0; i < phalanx.maxItemCount; i++)
        {
            Pool.GetComponent<ActivityItem>(phalanx.items[i]).UpdateActivityItem(ItemManager.instance.GetGoodsEntity(reward[i]));
        }
    }
}
