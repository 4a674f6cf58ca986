/*
 * Mirrors the server's running activities in activityList and answers whether any reward can be
 * claimed, joining that state with activity rows from TPLManager. The full-list push clears the
 * list and then reuses the incremental handler. Both paths therefore build entries the same way:
 * an entry found by id is overwritten, and an unknown id is appended. A claim reply appends the
 * reward's progress value to pickedRewards without refetching. Every change dispatches
 * EVENT_UPDATE_NEW_ACTIVITY, and error codes or null bodies are ignored.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The activities going on (35001, updated by 35002), their progress and the rewards taken (35003); the activity table.
public class NewActivityManager : IManager
{
    public class GoingActivity
    {
        public int id;
        public byte status;
        public int progress;
        public int leftSeconds;
        public int receivedSeconds;     //收到 leftSeconds 时的服务器时间
        /// <summary>
        /// Holds the progress thresholds of rewards already taken, matched against each reward's
        /// progress in IsAnyRewardsCanClaim.
        /// </summary>
        public List<int> pickedRewards = new List<int>();
    }

    public const string EVENT_UPDATE_NEW_ACTIVITY = "EVENT_UPDATE_NEW_ACTIVITY";

    private static NewActivityManager _instance = new NewActivityManager();
    public static NewActivityManager instance { get { return _instance; } }

    public List<GoingActivity> activityList = new List<GoingActivity>();

    public void Init()
    {
        activityList.Clear();
        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>(PackageType.GET_ACTIVITY_LIST, _OnActivityList);
        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>(PackageType.UPDATE_ACTIVITY_INFO, _OnActivityUpdate);
        ProtocolManager.AddListener<PtAction<ClaimActivityRewardsDown>>(PackageType.CLAIM_ACTIVITY_REWARDS, _OnClaimRewards);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<UpdateActivityDown[]>>(PackageType.GET_ACTIVITY_LIST, _OnActivityList);
        ProtocolManager.RemoveListener<PtAction<UpdateActivityDown[]>>(PackageType.UPDATE_ACTIVITY_INFO, _OnActivityUpdate);
        ProtocolManager.RemoveListener<PtAction<ClaimActivityRewardsDown>>(PackageType.CLAIM_ACTIVITY_REWARDS, _OnClaimRewards);
        activityList.Clear();
    }

    public Activity GetActivityCfg(int id)
    {
        // Searches the table linearly on each call. Returns null when the table is missing or has
        // no row with that activityId.
        return Array.Find(TPLManager.instance.newActivityTplItems ?? new Activity[0], it => it.activityId == id);
    }

    // 有达到进度还没领的奖励
    public bool IsAnyRewardsCanClaim(GoingActivity activity)
    {
        Activity cfg = GetActivityCfg(activity.id);
        // A reward counts when progress has reached its threshold and that threshold is not yet in
        // pickedRewards. E.g. progress 5 with rewards at 3 and 10 gives true when nothing is
        // picked and false once 3 is picked. Zero progress never qualifies, and neither does an
        // activity without a table row.
        return cfg != null && cfg.rewards != null && activity.progress != 0
            && Array.Exists(cfg.rewards, r => activity.progress >= r.progress && !activity.pickedRewards.Contains(r.progress));
    }

    public bool IsAnyActivityCanClaim()
    {
        // Each activity goes through the table lookup in IsAnyRewardsCanClaim.
        return activityList.Exists(IsAnyRewardsCanClaim);
    }

    private void _OnActivityList(int errCode, UpdateActivityDown[] down)
    {
        if (errCode == 0 && down != null)
        {
            // Clearing first makes this a full replace: activities absent from the push are
            // dropped, and the shared handler fills in the rest.
            activityList.Clear();
            _OnActivityUpdate(errCode, down);
        }
    }

    private void _OnActivityUpdate(int errCode, UpdateActivityDown[] down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        foreach (UpdateActivityDown d in down)
        {
            // Updating in place keeps GoingActivity references held elsewhere valid; new ids are
            // appended in push order.
            GoingActivity a = activityList.Find(it => it.id == d.id);
            if (a == null)
            {
                a = new GoingActivity { id = d.id };
                activityList.Add(a);
            }
            a.status = d.status;
            a.progress = d.progress;
            a.leftSeconds = d.leftSeconds;
            // GetTimeInterval(0) is the same reading that SkillTimeManager takes as the current
            // server time, stamped per entry.
            a.receivedSeconds = (int)TimeManager.instance.GetTimeInterval(0);
            // The picked rewards are replaced, not merged, so the push decides them; a null array
            // becomes empty.
            a.pickedRewards = new List<int>(d.pickedRewards ?? new int[0]);
        }
        EventManager.Dispatch(this, EVENT_UPDATE_NEW_ACTIVITY);
    }

    private void _OnClaimRewards(int errCode, ClaimActivityRewardsDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        GoingActivity a = activityList.Find(it => it.id == down.activityId);
        // The Contains check keeps a repeated claim reply from adding the threshold twice or
        // firing a second event. Replies for unknown activities are dropped.
        if (a != null && !a.pickedRewards.Contains(down.proccess))
        {
            // proccess is the claimed reward's threshold, in the same units as reward progress, so
            // IsAnyRewardsCanClaim stops counting it.
            a.pickedRewards.Add(down.proccess);
            EventManager.Dispatch(this, EVENT_UPDATE_NEW_ACTIVITY);
        }
    }
}
