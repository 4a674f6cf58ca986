/*
 * Logs a debug line when executed and looks up the guild proxy.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ExitGuildFightCmd : SimpleCommand {
    public override void Execute(INotification notification)
    {

        Log.Debug("ExitGuildFightCmd***********");


        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    }
}
