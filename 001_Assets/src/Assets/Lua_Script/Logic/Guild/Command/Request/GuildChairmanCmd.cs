/*
 * Routes guild-leader notifications by name to the matching GuildProxy request. The body carries a
 * string for creation and notices, a long for member operations and nothing for the applicant
 * list. Unknown names are ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class GuildChairmanCmd : SimpleCommand 
{
    public static string NAME = "GuildChairmanCmd";
    private static Dictionary<string, int> ava;
    public override void Execute(INotification notification)
    {
        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Each cast unboxes the body directly, so a body of another type, such as an int where a
        // long is expected, throws InvalidCastException.
        switch (notification.Name)
        {
            case "CREAT_GUILD":
                proxy.CreatGuild((string)notification.Body);
                break;
             case "PUBLIC_NOTICE":
                proxy.PulibshNotice((string)notification.Body);
                break;
            case "GET_APPLIED_MEMBER":
                proxy.GetAppliedMember();
                break;
            case "ADD_GUILD_MEMBERS":
                proxy.AddGuildMember((long)notification.Body);
                break;
            case "REFUSAL_GUILD_MEMBER":
                proxy.RefusalGuildMember((long)notification.Body);
                break;
            case "DELETE_GUILD_MEMBERS":
                proxy.DeleteGuildMember((long)notification.Body);
                break;
            case "SET_GUILD_MANAGER":
                proxy.SetGuildManager((long)notification.Body);
                break;
            case "CANCEL_GUILD_MANAGER":
                proxy.CancelGuildManager((long)notification.Body);
                break;
            case "TRANSFER_GUILD":
                proxy.TransferOwer((long)notification.Body);
                break;
            default:
                break;

        }
    }

}
