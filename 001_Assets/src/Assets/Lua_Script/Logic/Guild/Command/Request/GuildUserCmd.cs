/*
 * Routes a member's own guild actions to GuildProxy requests by notification name. Names with no
 * case are ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class GuildUserCmd : SimpleCommand 
{
    public static string NAME = "GuildUserCmd";
    private static Dictionary<string, int> ava;
    public override void Execute(INotification notification)
    {
        GuildProxy proxy  = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        switch (notification.Name)
        {
            case "JOIN_GUILD":
                proxy.JoinGuild((long)notification.Body);
                break;
            case "CANEL_JOIN_GUILD":
                proxy.CancelJoinGuild((long)notification.Body);
                break;
            case "GUILD_MEMEBERS":
                proxy.GuildMembers((long)notification.Body);
                break;
            case "QUIT_GUILD":
                proxy.QuitGuild();
                break;
            case "GUILD_PLAYER_INFO":

                // The body must be a long array of at least two entries. Any other type makes "as"
                // return null, and the indexing then throws.
                long[] guildPlayerInfo = notification.Body as long[];
                // The second entry is narrowed to byte, which drops high bits in an unchecked
                // context; e.g. 300 becomes 44.
                proxy.GuildPlayerInfo(guildPlayerInfo[0],(byte)guildPlayerInfo[1]);
                break;
            case "GUILD_FIGHT_OFFENIVE":
                long[] guildFightOffenive = notification.Body as long[];
                // The second entry is narrowed to short, and null is passed as the third argument.
                proxy.GuildFightOffenive(guildFightOffenive[0], (short)guildFightOffenive[1], null);
                break;
            case "GUILD_ONESELF_INFO":
                proxy.GuildOneselfInfo();
                break;
            case "GET_GUILD_FIGHT_VIDEO":
                proxy.GuildFightVideo((long)notification.Body);
                break;
            case "GET_GUILD_FIGHT_TIME":
                proxy.GetGuildFightTime();
                break;
                
        }

    }
}
