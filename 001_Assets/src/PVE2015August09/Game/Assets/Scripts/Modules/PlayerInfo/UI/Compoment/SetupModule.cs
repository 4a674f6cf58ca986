/*
 * Registers the setup mediator, the proxy and the BIND_MAIL to CmdBindMail command when the module
 * starts, and removes the same three by name on dispose.
 */
using Basic.Managers;
using Basic.Managers.Helper;

/// <summary>
/// 邮箱绑定
/// </summary>
public class SetupModule : BaseModule
{
    public SetupModule()
        : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterMediator(new SetupMediator());
        facade.RegisterProxy(new SetupProxy());
        facade.RegisterCommand(SetupNotes.BIND_MAIL, typeof(CmdBindMail));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(SetupMediator.NAME);
        facade.RemoveProxy(SetupProxy.NAME);
        facade.RemoveCommand(SetupNotes.BIND_MAIL);
    }
}
