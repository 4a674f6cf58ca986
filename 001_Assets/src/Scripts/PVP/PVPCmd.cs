/*
 * Routes PVP notifications to matching PVPProxy methods and passes record ids from the body.
 * SHARE_PVP_RECORD reads the notification Type to choose between world and guild sharing.
 */
using System;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PVPCmd : SimpleCommand
{
    public static string NAME = "PVPCmd";
    /// <summary>
    /// Numeric values are compared against the parsed notification Type.
    /// </summary>
    public enum ShareType
    {
        World = 2,
        Guild = 1
    }
    public override void Execute(INotification notification)
    {
        PVPProxy pvpProxy = Facade.RetrieveProxy(PVPProxy.NAME) as PVPProxy;

        switch (notification.Name)
        {
            case NotificationConst.UPDATE_PVP_PANEL:
                pvpProxy.GetPVPInfo();
                break;

            case NotificationConst.CHALLENGE_PLAYER:
                pvpProxy.ChallengePlayer();
                break;

            case NotificationConst.CHECK_CHALLENGE_TIME:
                pvpProxy.CheckPVPChallengeTime();
                break;

            case NotificationConst.PVP_TIME_RECHARGE:
                pvpProxy.SendEnsureRecharge();
                break;

            case NotificationConst.GET_PVP_RECORD_PANEL_INFO:
                pvpProxy.GetPVPRecordInfo();
                break;

            case NotificationConst.REQUEST_PVP_RECORD:
                // The body must be a boxed long record id.
                pvpProxy.RequestPVPRecord((long)notification.Body);
                break;
            case NotificationConst.RESET_PVP_DATA:
                pvpProxy.ResetPVP();
                break;
            case NotificationConst.SHARE_PVP_RECORD:
                // int.Parse throws if Type is null or not numeric. "2" shares to the world
                // channel; any other number, not only 1, goes to the guild.
                if (int.Parse(notification.Type) == (int)ShareType.World)
                {
                    pvpProxy.ShareWorldPVPRecord((long)notification.Body);
                }
                else
                {
                    pvpProxy.ShareGuildPVPRecord((long)notification.Body);
                }
                
                break;
            default:
                break;
        }
    }
}
