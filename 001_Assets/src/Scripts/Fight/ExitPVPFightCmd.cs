using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;


/// <summary>
/// Handles the PVP fight's end notification by writing a debug log only.
/// </summary>
public class ExitPVPFightCmd:SimpleCommand
{

    public override void Execute(INotification notification)
    {
        Log.Debug("PVP战斗结束");

    }
}
