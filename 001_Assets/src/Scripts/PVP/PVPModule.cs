/*
 * Registers the arena proxy, mediator and commands on start, and removes the same set on dispose.
 */
using Basic.Managers.Helper;

// The arena: its panels, proxy and commands.
public class PVPModule : BaseModule
{
    /// <summary>
    /// _Start and _Dispose share this list, so every name bound to PVPCmd here is also removed; a
    /// name added here covers both methods.
    /// </summary>
    private static readonly string[] _PVP_CMDS =
    {
        NotificationConst.UPDATE_PVP_PANEL, NotificationConst.CHALLENGE_PLAYER, NotificationConst.CHECK_CHALLENGE_TIME,
        NotificationConst.PVP_TIME_RECHARGE, NotificationConst.GET_PVP_RECORD_PANEL_INFO, NotificationConst.REQUEST_PVP_RECORD,
        NotificationConst.RESET_PVP_DATA, NotificationConst.SHARE_PVP_RECORD,
    };

    public PVPModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new PVPProxy());
        facade.RegisterMediator(new PVPMediator());
        foreach (string name in _PVP_CMDS)
        {
            facade.RegisterCommand(name, typeof(PVPCmd));
        }
        // These three have their own command types and are named by literal strings in both
        // methods.
        facade.RegisterCommand("ENGER_PVP_DOTA", typeof(EnterPVPFightCmd));
        facade.RegisterCommand("REPLAY_PVP_RECORD", typeof(EnterPVPRePlayCmd));
        // PVPMediator also listens for EXTERNAL_EXIT_DOTA, so one exit notification reaches both
        // this command and the mediator.
        facade.RegisterCommand("EXTERNAL_EXIT_DOTA", typeof(ExitPVPFightCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(PVPMediator.NAME);
        facade.RemoveProxy(PVPProxy.NAME);
        foreach (string name in _PVP_CMDS)
        {
            facade.RemoveCommand(name);
        }
        facade.RemoveCommand("ENGER_PVP_DOTA");
        facade.RemoveCommand("REPLAY_PVP_RECORD");
        facade.RemoveCommand("EXTERNAL_EXIT_DOTA");
    }
}
