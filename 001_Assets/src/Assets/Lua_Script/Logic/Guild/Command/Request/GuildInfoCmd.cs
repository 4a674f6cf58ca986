/*
 * Routes guild information notifications by name to GuildProxy requests, mostly for lists and
 * rankings. Names not listed fall to the default case and do nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class GuildInfoCmd : SimpleCommand
{
    public static string NAME = "GuildInfoCmd";
    private static Dictionary<string, int> ava;
    public override void Execute(INotification notification)
    {
        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        switch (notification.Name)
        {
            case "GET_ALL_GUILD_LIST":
                proxy.GetAllGuildList();
                break;
            case "GET_GUILD_INFO":
                proxy.GetGuildInfo((long)notification.Body);
                break;
            case "GUILD_FIGHT_INFO":
                // The body must be a boxed byte exactly; a boxed int here throws
                // InvalidCastException on unboxing.
                proxy.GuildFightInfo((byte)notification.Body);
                break;
            case "GUILD_RANK":
                proxy.GetGuildRank();
                break;
            case "GUILD_PLAYER_RANK":
                proxy.GetGuildPlayerRank();
                break;
            case "GUILD_ACTIVITY_RANK":
                proxy.GetGuildActivityRank();
                break;
            case "FIGHT_STATISTICS":
                proxy.FightStatistics();
                break;
            case "SET_GUILD_APPLY_MODE":
                proxy.SetGuildApplyMode((byte)notification.Body);
                break;
            default:
                break;

        }

    }

}
