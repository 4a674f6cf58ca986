/*
 * Wires the activity feature into the facade on start, and undoes each registration by the same
 * name on dispose.
 */
using Basic.Managers.Helper;

// The activity copies (27000-27004): their panels, proxy and the fight command.
public class ActivityModule : BaseModule
{
    public ActivityModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new ActivityProxy());
        facade.RegisterMediator(new ActivityMediator());
        // Sending ENTER_ACTIVITY_FIGHT then runs a new EnterActivityFightCmd.
        facade.RegisterCommand(NotificationName.ENTER_ACTIVITY_FIGHT, typeof(EnterActivityFightCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(ActivityMediator.NAME);
        facade.RemoveProxy(ActivityProxy.NAME);
        facade.RemoveCommand(NotificationName.ENTER_ACTIVITY_FIGHT);
    }
}
