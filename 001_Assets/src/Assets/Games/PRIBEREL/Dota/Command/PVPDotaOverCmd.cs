/*
 * Reports a finished PVP fight to the server and handles the reply. The result byte from
 * BuildResult, BuildSpecialData as process and BuildDotaSaveData as fight data are sent in one
 * message. Success signals FIGHT_QUICK_MATCH_REPLAY_OVER, and an error removes DotaModule and
 * re-enables touch.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;

using Basic.Managers;
using Basic.Net.Protocol;

public class PVPDotaOverCmd : SimpleCommand 
{
    public override void Execute(INotification notification)
    {
        Log.Error(UnityEngine.Time.realtimeSinceStartup);
        Log.Debug("PVPDotaOverCmd");
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        List<Hero> winHeros = Hero.allHeros.FindAll(h => h.isRealMine);
        List<Hero> loseHeros = Hero.allHeros.FindAll(h => !h.isRealMine);

        List<Hero> winTeam;
        List<Hero> loseTeam;
        if (dotaProxy.isWin)
        {
            winTeam = winHeros;
            loseTeam = loseHeros;
        }
        else
        {
            winTeam = loseHeros;
            loseTeam = winHeros;
        }

        // Added before sending and removed by _OnPVPFightResult on the first reply, so repeated
        // executions do not accumulate handlers.
        ProtocolManager.AddListener<PtAction>(22003, _OnPVPFightResult);
        ProtocolManager.Send(22003, new NetProtocol.Pvp_fight_resultUp()
        {
            is_win = dotaProxy.BuildResult(dotaProxy.isWin ? (byte)1 : (byte)0),  //byte RESULT_WIN = 1;     //胜利 byte RESULT_LOSE = 0;    //失败
            process = dotaProxy.BuildSpecialData(),
            fight_data = dotaProxy.BuildDotaSaveData()
        });
    }

    void _OnPVPFightResult(int errCode)
    {
        ProtocolManager.RemoveListener<PtAction>(22003, _OnPVPFightResult);
        if (errCode == 0)
        {
            SendNotification("FIGHT_QUICK_MATCH_REPLAY_OVER");
        }
        else
        {
            Log.Error("Err: PVPFightOver");
            // Unlike the guild fight failure path, no DOTA_CLEAR_UI notification is sent here
            // before the module is removed.
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
            UICamera.disableTouch = false;
        }
    }
}
