/*
 * Wires the announcement module into the facade. Start registers the proxy, the click command and
 * the mediator, and dispose removes all three by name.
 */
using Basic.Managers.Helper;

public class AnnouncementModule : BaseModule
{
    public AnnouncementModule() : base(null)
    {
    }
    protected override void _Start()
    {
        facade.RegisterProxy(new AnnouncementProxy());
        facade.RegisterCommand(AnnouncementNotes.ACTION_CLICK, typeof(AnnouncementCmd));
        facade.RegisterMediator(new AnnouncementMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(AnnouncementMediator.NAME);
        facade.RemoveProxy(AnnouncementProxy.NAME);
        facade.RemoveCommand(AnnouncementNotes.ACTION_CLICK);
    }
}
