/*
 * Wires the new-activity feature into the facade. _Start registers the proxy, the mediator, and
 * both request notifications mapped to NewActivityCmd. _Dispose removes the proxy and both command
 * mappings by the names they were registered under.
 */
using Basic.Managers.Helper;
using PureMVC.Interfaces;

public class NewActivityModule:BaseModule
{
    public NewActivityModule():base(null)
    {}
    
    protected override void _Start()
    {
        facade.RegisterProxy(new NewActivityProxy());
        facade.RegisterMediator(new NewActivityMediator());
        
        facade.RegisterCommand(NewActivityNotes.GET_NEW_ACTIVITY_LIST, typeof(NewActivityCmd));
        facade.RegisterCommand(NewActivityNotes.CLAIM_REWARDS, typeof(NewActivityCmd));
    }
    
    protected override void _Dispose()
    {
        facade.RemoveProxy(NewActivityProxy.NAME);
        facade.RemoveMediator(NewActivityProxy.NAME);
        
        facade.RemoveCommand(NewActivityNotes.GET_NEW_ACTIVITY_LIST);
        facade.RemoveCommand(NewActivityNotes.CLAIM_REWARDS);
    }
}
