using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The running activities with the player's progress (35001, pushed 35002) and the rewards claimed (35003), against the activity table.
public class NewActivityManager : IManager
{
    public const string EVENT_UPDATE_NEW_ACTIVITY = "EVENT_UPDATE_NEW_ACTIVITY";

    // 进行中的活动
    public class GoingActivity
    {
        public int id;
        public byte status;
        public int progress;
        public int leftSeconds;         //收到时剩余的秒数
        public int receivedSeconds;     //收到时的服务器时间
        public List<int> pickedRewards = new List<int>();   //已领取的奖励 (按完成度)
    }

    // 活动状态: 1 为奖励已全部领完
    public const byte STATUS_FINISHED = 1;

    private static NewActivityManager _instance = new NewActivityManager();
    public static NewActivityManager instance
    {
        get { return _instance; }
    }

    private List<GoingActivity> _activityList = new List<GoingActivity>();

    public List<GoingActivity> activityList
    {
        get { return _activityList; }
    }

    public void Init()
    {
        _activityList = new List<GoingActivity>();
        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>(PackageType.GET_ACTIVITY_LIST, _OnActivityList);
        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>(PackageType.UPDATE_ACTIVITY_INFO, _OnActivityUpdate);
        ProtocolManager.AddListener<PtAction<ClaimActivityRewardsDown>>(PackageType.CLAIM_ACTIVITY_REWARDS, _OnClaimRewards);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<UpdateActivityDown[]>>(PackageType.GET_ACTIVITY_LIST, _OnActivityList);
        ProtocolManager.RemoveListener<PtAction<UpdateActivityDown[]>>(PackageType.UPDATE_ACTIVITY_INFO, _OnActivityUpdate);
        ProtocolManager.RemoveListener<PtAction<ClaimActivityRewardsDown>>(PackageType.CLAIM_ACTIVITY_REWARDS, _OnClaimRewards);
        _activityList.Clear();
    }

    public Activity GetActivityCfg(int id)
    {
        return Array.Find(TPLManager.instance.newActivityTplItems ?? new Activity[0], it => it.activityId == id);
    }

    // 有达到完成度却还没领取的奖励
    public bool IsAnyRewardsCanClaim(GoingActivity activity)
    {
        Activity cfg = GetActivityCfg(activity.id);
        if (cfg == null || cfg.rewards == null || activity.progress == 0)
        {
            return false;
        }
        return Array.Exists(cfg.rewards, r => activity.progress >= r.progress && !activity.pickedRewards.Contains(r.progress));
    }

    public bool IsAnyActivityCanClaim()
    {
        return _activityList.Exists(a => IsAnyRewardsCanClaim(a));
    }

    // 35001: 全部活动
    private void _OnActivityList(int errCode, UpdateActivityDown[] down = null)
    {
        if (errCode != 0)
        {
            return;
        }
        _activityList = new List<GoingActivity>();
        _Apply(down);
    }

    // 35002: 变化的活动
    private void _OnActivityUpdate(int errCode, UpdateActivityDown[] down = null)
    {
        if (errCode == 0)
        {
            _Apply(down);
        }
    }

    private void _Apply(UpdateActivityDown[] down)
    {
        int now = (int)TimeManager.instance.GetTimeInterval(0);
        foreach (UpdateActivityDown d in down ?? new UpdateActivityDown[0])
        {
            _activityList.RemoveAll(a => a.id == d.id);
            if (d.status == STATUS_FINISHED || GetActivityCfg(d.id) == null)
            {
                continue;
            }
            GoingActivity activity = new GoingActivity();
            activity.id = d.id;
            activity.status = d.status;
            activity.progress = d.progress;
            activity.leftSeconds = d.leftSeconds;
            activity.receivedSeconds = now;
            activity.pickedRewards = d.pickedRewards == null ? new List<int>() : new List<int>(d.pickedRewards);
            _activityList.Add(activity);
        }
        _activityList.Sort((a, b) => a.id.CompareTo(b.id));
        EventManager.Dispatch(this, EVENT_UPDATE_NEW_ACTIVITY);
    }

    private void _OnClaimRewards(int errCode, ClaimActivityRewardsDown down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        GoingActivity activity = _activityList.Find(a => a.id == down.activityId);
        if (activity != null && !activity.pickedRewards.Contains(down.proccess))
        {
            activity.pickedRewards.Add(down.proccess);
        }
        EventManager.Dispatch(this, EVENT_UPDATE_NEW_ACTIVITY);
    }
}
