/*
 * Turns READ_MAIL and READ_ALL_MAIL into a read request through MailProxy.ReadMail. The id is
 * either the single one in the notification body or, for READ_ALL_MAIL, that of every mail
 * MailManager currently holds.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;


public class CmdReadMail : SimpleCommand
{
    public override void Execute(INotification notification)
    {

        MailProxy proxy = Facade.RetrieveProxy(MailProxy.NAME) as MailProxy;

        if (notification.Name == MailNotes.READ_MAIL)
        {
            long id = (long)notification.Body;
            proxy.ReadMail(new long[] { id });
        }
        else if (notification.Name == MailNotes.READ_ALL_MAIL)
        {
            proxy.ReadMail(MailManager.instance.mails.ConvertAll<long>(m => m.mail_id).ToArray());
        }
    }

}
