/*
 * Turns network replies and MailManager events into mail notifications and sends read requests.
 * OnRegister adds three listeners, and OnRemove takes the same three away again. Message 19002 is
 * both the read request sent by ReadMail and its reply. A reply with error code 0 becomes
 * READ_MAIL_COMPLETE, and other codes are ignored.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MailProxy : Proxy
{
    public static new string NAME = "MailProxy";

    public MailProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction>(19002, _OnReadMailComplete);

        EventManager.AddListener<System.Action>(MailManager.instance, "UPDATE_MAILS", _OnMailUpdates);
        EventManager.AddListener<System.Action>(MailManager.instance, "UPDATE_MAIL_CONTENTS", _OnMailContentsUpdates);
    }

    private void _OnMailUpdates()
    {
        SendNotification(MailNotes.UPDATE_MAILS);
    }

    void _OnReadMailComplete(int errCode)
    {
        if (errCode == 0)
        {
            SendNotification(MailNotes.READ_MAIL_COMPLETE);
        }
        else 
        {
        }
    }

    void _OnMailContentsUpdates()
    {
        // Arriving contents only open the details panel while a mail is waiting to be shown,
        // marked by a non-zero showingMailId.
        if (MailManager.instance.showingMailId != 0)
        {
            SendNotification(MailNotes.SHOW_MAIL_DETAILS_PANEL);
        }
    }

    public void ReadMail(long[] mails)
    {
        ProtocolManager.Send(19002, new NetProtocol.Read_mailUp() { mails = mails });
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction>(19002, _OnReadMailComplete);
        EventManager.RemoveListener<System.Action>(MailManager.instance, "UPDATE_MAILS", _OnMailUpdates);
        EventManager.RemoveListener<System.Action>(MailManager.instance, "UPDATE_MAIL_CONTENTS", _OnMailContentsUpdates);
    }

}
