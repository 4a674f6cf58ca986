/*
 * Routes sign-in request notifications to the registered SignInProxy, which sends the matching
 * server request; any other name is ignored.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SignInCmd : SimpleCommand
{
    #region  Members

    public static string Name = "SignInCmd";

    #endregion

    #region  Methods

    public override void Execute(INotification notification)
    {
        // SignInProxy must be registered under SignInProxy.NAME before any of these notifications
        // is sent.
        SignInProxy proxy = Facade.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        switch(notification.Name)
        {
            case SignInNote.GET_SIGNIN_DATA:
                proxy.GetDailySignTpl();
                break;
            case SignInNote.GET_SIGNIN_REWARD:
                proxy.GetDailySignReward();
                break;
            case SignInNote.UPDATE_SIGNIN_DATA:
                proxy.UpdateDailySignData();
                break;
            default:
                break;
        }
    }

    #endregion
}
