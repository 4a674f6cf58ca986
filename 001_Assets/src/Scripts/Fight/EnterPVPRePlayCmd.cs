using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Builds replay data from the byte[] body and sends it to the replay panel through
/// SHOW_FIGHT_REPLAY_PANEL.
/// </summary>
public class EnterPVPRePlayCmd : SimpleCommand {
    public override void Execute(INotification notification)
    {
        Log.Debug("EnterPVPRePlayCmd");
        //进入PVP战斗重播请求
        var id = notification.Body as byte[];
        MutualDotaData data = DotaProxy.BuildReplayMutualDotaData(id, true);
        this.SendNotification(NotificationConst.SHOW_FIGHT_REPLAY_PANEL, data);

    }
}
