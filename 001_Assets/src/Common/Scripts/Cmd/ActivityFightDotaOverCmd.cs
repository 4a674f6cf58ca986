/*
 * Ends an activity battle. Execute registers a handler for message 27003 and sends the battle
 * result and special data built by DotaProxy. When the reply comes back with error code zero, the
 * handler clears the battle UI and opens the reward panel on a win or the failure panel otherwise.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;

public class ActivityFightDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (proxy.isWin)
        {
            int count = proxy.myHeroes.Count;
             int n2deadCount = Hero.allHeros.FindAll(h => h.isMine && h.state != HeroState.Dead).Count;
            int deadCount = count - n2deadCount;
        }
        // The listener is added before Send, and the handler removes it on its first call whatever
        // the error code, so each Execute handles one reply.
        ProtocolManager.AddListener(27003, _OnGetCopyReward);
        ProtocolManager.Send(27003, new NetProtocol.Copy_active_fight_overUp()
        {
            fight_result = proxy.BuildResult(proxy.isWin ? (byte)1 : (byte)0),
            process = proxy.BuildSpecialData(),
        });
    }

    void _OnGetCopyReward(int errCode)
    {
        ProtocolManager.RemoveListener(27003, _OnGetCopyReward);
        if (errCode == 0)
        {
            Facade.SendNotification("DOTA_CLEAR_UI");
            DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
            if (proxy.isWin)
            {
                Debug.Log("收到战斗结束奖励");
                // The reward entry of type 12 supplies the count passed as the third UpdateContent
                // argument; the star argument is 0 for this battle type.
                int star2xp2 = proxy.data.rewards.Find(item =>
                {
                    return item.type == 12;
                }).count;
                CopyDotaReward copyAward = Pool.GetUI("GUI_CopyReward").GetComponent<CopyDotaReward>();
                copyAward.UpdateContent(0, proxy.data, star2xp2);
            }
            else
            {
                Pool.GetUI("GUI_CopyFail");
            }
        }
    }
}
