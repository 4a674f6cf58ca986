/*
 * Starting registers the login mediator and proxy with the facade, and disposing removes both by
 * name.
 */
using UnityEngine;
using Basic.Managers.Helper;

public class LoginModule : BaseModule
{
    public LoginModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterMediator(new LoginMediator());
        facade.RegisterProxy(new LoginProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LoginMediator.NAME);
        facade.RemoveProxy(LoginProxy.NAME);
    }
}
