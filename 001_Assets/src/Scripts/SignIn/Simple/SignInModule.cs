/*
 * Registers the sign-in mediator, proxy and request commands with the facade on start, and removes
 * the same entries by name on dispose. Registering the proxy triggers its OnRegister, which adds
 * its protocol listeners.
 */
using Basic.Managers.Helper;

public class SignInModule : BaseModule
{
    #region  Methods

    public SignInModule() : base(null)
    {
    }
    protected override void _Start()
    {
        facade.RegisterMediator(new SignMediator());
        facade.RegisterProxy(new SignInProxy());
        facade.RegisterCommand(SignInNote.GET_SIGNIN_DATA, typeof(SignInCmd));
        facade.RegisterCommand(SignInNote.GET_SIGNIN_REWARD, typeof(SignInCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(SignMediator.NAME);
        facade.RemoveProxy(SignInProxy.NAME);
        facade.RemoveCommand(SignInNote.GET_SIGNIN_DATA);
        facade.RemoveCommand(SignInNote.GET_SIGNIN_REWARD);
    }

    #endregion
}
