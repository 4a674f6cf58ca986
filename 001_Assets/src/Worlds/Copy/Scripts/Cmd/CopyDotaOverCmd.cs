/*
 * Reports the end of a copy stage and shows its rewards. Execute scores stars and sends them with
 * the stage id and special data as message 12903. It also fires a tutorial-completion notification
 * for a few fixed stage ids. The reply handler unregisters itself, clears the battle UI, and opens
 * the reward panel with the stored _star on a win or the failure panel otherwise.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;

public class CopyDotaOverCmd : SimpleCommand 
{
    /// <summary>
    /// Kept in a field because the reply handler passes it to the reward panel after Execute has
    /// returned.
    /// </summary>
    private byte _star;

	public override void Execute(INotification notification)
	{
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        _star = 0;
		if(proxy.isWin)
		{
            int count = proxy.myHeroes.Count;
            int n2deadCount = Hero.allHeros.FindAll(h => h.isMine && h.state != HeroState.Dead).Count;
            int deadCount = count - n2deadCount;
            // Deaths are the myHeroes count minus the player's heroes that are not dead. Stars are
            // 3 minus deaths, with a floor of 1: 0 deaths give 3, 1 gives 2, and 2 or more give 1.
            // A loss leaves 0.
            _star = (byte)Mathf.Max(1, 3 - deadCount);
        }
		ProtocolManager.AddListener(12903, _OnGetCopyReward);
		ProtocolManager.Send(12903, new NetProtocol.Get_copy_rewardUp{
			star = proxy.BuildResult(_star),
			turn_id = proxy.data.id,
			process = proxy.BuildSpecialData(),
		});

        // These checks run straight after Send and do not wait for the reply.
        if (proxy.data.id == 100001001)
            Facade.SendNotification("OVER_TOTURIAL", ToturialType.Base_1_2);
        if (proxy.data.id == 100001002)
            Facade.SendNotification("OVER_TOTURIAL", ToturialType.Base_2_2);
        if (proxy.data.id == 100001003)
            Facade.SendNotification("OVER_TOTURIAL", ToturialType.Base_3_2);
        if (proxy.data.id == 100001004)
            Facade.SendNotification("OVER_TOTURIAL", ToturialType.Base_4_2);
        if (proxy.data.id == 100001005)
            Facade.SendNotification("OVER_TOTURIAL", ToturialType.Base_5_2);
    }

	void _OnGetCopyReward(int errCode)
	{
        ProtocolManager.RemoveListener(12903, _OnGetCopyReward);
        if (errCode == 0)
		{
            Facade.SendNotification("DOTA_CLEAR_UI");
            DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
            if (proxy.isWin)
            {
                int star2xp2 = proxy.data.rewards.Find(item =>
                {
                    return item.type == 12;
                }).count;
                CopyDotaReward copyAward = Pool.GetUI("GUI_CopyReward").GetComponent<CopyDotaReward>();
                copyAward.UpdateContent(_star, proxy.data, star2xp2);
            }
            else
            {
                Pool.GetUI("GUI_CopyFail");
            }
        }
	}
}
