/*
 * Handles the BIND_MAIL notification by taking the mail string from its body and passing it to
 * SetupProxy.BindMail.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 绑定邮件
/// </summary>
public class CmdBindMail : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        SetupProxy proxy = Facade.RetrieveProxy(SetupProxy.NAME) as SetupProxy;
        string mail = notification.Body as string;
        proxy.BindMail(mail);
    }
}
