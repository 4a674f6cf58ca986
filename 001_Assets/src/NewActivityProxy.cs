using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
using UnityEngine;

/// <summary>
/// Holds the currently selected activity id, which the menu entries write and the panel reads. It
/// also talks to the server: message 35001 with no body requests the activity list, and 35003
/// carries a claim. Replies to 35003 arrive in _OnClaimRewardsDown, which is registered in
/// OnRegister and removed in OnRemove. On success, a result of 0 shows a hint. Any other result
/// shows an alert listing the goods of the claimed reward tier.
/// </summary>
public class NewActivityProxy:PureMVC.Patterns.Proxy
{
    public new static string NAME = "NewActivityProxy";
    private int _currentActivityId;
    
    public NewActivityProxy():base(NAME) { }

    public int currentActivityId
    {
        get{ return _currentActivityId;}
        set{ _currentActivityId = value;}
    }
    
    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent<PtAction<ClaimActivityRewardsDown>>(35003, _OnClaimRewardsDown);
    }
    
    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent<PtAction<ClaimActivityRewardsDown>>(35003, _OnClaimRewardsDown);
    }

    public void RequestNewActivityList()
    {
        ProtocolManager.instance.SendMessage(35001, null);
    }

    public void RequestClaimRewards(int id, int progress)
    {
        // The id and progress come from NewActivityCmd, which takes them from the reward row's int
        // array in that order.
        ProtocolManager.instance.SendMessage(35003, new ClaimActivityRewardsUp(){id = id, progress = progress});
    }

    /// <summary>
    /// A non-zero errCode only writes a debug log, and the player sees nothing.
    /// </summary>
    private void _OnClaimRewardsDown(int errCode, ClaimActivityRewardsDown down)
    {
        if (errCode == 0)
        {
            Log.Debug("success to claimed rewards!");
            if (down.result == 0)
            {
                Hint.Show(OTManager.Get("new_activity_rewards_have_been_sent"));
            }
            else
            {
                // The tier is matched by comparing each config tier's progress with the reply's
                // proccess field, inside the activity named by the reply's activityId.
                GoodsSpec[] values = System.Array.Find<NewActivityRewardSpec>(NewActivityManager.instance.GetActivityCfg(down.activityId).rewards,
                                                           item => item.progress == down.proccess).items;

                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>();
                for (var j = 0; j < values.Length; j++)
                {
                    // Each goods entry becomes a (goodsId, num) pair for AlertPanel's item list.
                    list.Add(new System.Collections.Generic.KeyValuePair<int, int>(values[j].goodsId, values[j].num));
                }

                GameObject go = Pool.GetUI("GUI_AlertPanel");
                AlertPanel panel = go.GetComponent<AlertPanel>();
                panel.SetAlertInfo(OTManager.Get("new_activity_rewards_have_claimed"), list, null, null);
            }
        }
        else
        {
            Log.Debug("failed to claim rewards!");
        }
        
    }
}
