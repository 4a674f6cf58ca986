/*
 * Reports the end of an expedition battle. Execute splits all heroes into the player's real side
 * and the rest. On a win or a timeout it treats the player's side as the winners. It packs the
 * winners' stats and the losers' template ids into message 26005, together with DotaProxy's result
 * and special data. The reply handler unregisters itself and, on error code zero, clears the
 * battle UI and opens a result panel.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;
using System.Collections.Generic;

public class ExpeditionDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Log.Debug("远征战斗结算");
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        List<Hero> myHeros = Hero.allHeros.FindAll(h => h.isRealMine);
        List<Hero> emHeros = Hero.allHeros.FindAll(h => !h.isRealMine);
        Log.Debug("proxy.isWin " + proxy.isWin);
        Log.Debug("proxy.isTimeOut " + proxy.isTimeOut);
        List<Hero> winHs, loseHs;
        // A timeout is reported as a win for the player's side, but each winner's health is then
        // sent as 0.
        if (proxy.isWin ||proxy.isTimeOut)
        {
            winHs = myHeros;
            loseHs = emHeros;
        }
        else
        {
            winHs = emHeros;
            loseHs = myHeros;
        }
        
        int i;
        //远征战斗结算
        NetProtocol.WinPlayerList[] winPlayerList = new NetProtocol.WinPlayerList[winHs.Count];
        // One entry per winner, in allHeros order, holding the template id, the current or zeroed
        // health, the max health and the energy cast to short.
        for (i = 0; i < winHs.Count; i++)
        {
            winPlayerList[i] = new NetProtocol.WinPlayerList
            {
                heroTplId = winHs[i].dynamicData.tplID,
                heroHp = proxy.isTimeOut? 0: winHs[i].health,//如果时间到了，玩家输了，所以血量为0
                heroMaxHp = winHs[i].maxHealth,
                heroMp = (short)winHs[i].energy,
            };
        }
        NetProtocol.LostPlayerList[] lostPlayerList = new NetProtocol.LostPlayerList[loseHs.Count];
        // Losers report only their template ids.
        for (i = 0; i < loseHs.Count; i++)
        {
            lostPlayerList[i] = new NetProtocol.LostPlayerList
            {
                heroTplId = loseHs[i].dynamicData.tplID,
            };
        }
        // The listener is added before Send, and the handler removes it on its first call whatever
        // the error code.
        ProtocolManager.AddListener(26005, _OnExpeditionFightResult);
        ProtocolManager.Send(26005, new NetProtocol.ExpeditionFightResultUp()
        {
            fightResult = proxy.BuildResult(proxy.isWin||proxy.isTimeOut ? (byte)1 : (byte)0),
            winPlayerList = winPlayerList,
            lostPlayerList = lostPlayerList,
            process = proxy.BuildSpecialData(),
        });
    }
    void _OnExpeditionFightResult(int errCode)
    {
        ProtocolManager.RemoveListener(26005, _OnExpeditionFightResult);
        if (errCode == 0)
        {
            Facade.SendNotification("DOTA_CLEAR_UI");
            DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
            // Only isWin opens the reward panel, so a timeout that was reported as a win still
            // shows the failure panel.
            if (proxy.isWin)
            {
                CopyDotaReward copyAward = Pool.GetUI("GUI_CopyReward").GetComponent<CopyDotaReward>();
                copyAward.UpdateContent(0, proxy.data, 0);
            }
            else
            {
                Pool.GetUI("GUI_CopyFail");
            }
        }
    }
}
