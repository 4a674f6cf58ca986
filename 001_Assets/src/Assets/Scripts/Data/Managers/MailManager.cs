/*
 * Keeps a client copy of the mail list and of each opened mail's content, filled only by server
 * pushes that Init subscribes to and Clear unsubscribes from. A mail-list push replaces the whole
 * list, while a content push replaces only the entry with the same mail_id. Each accepted push
 * raises an event on EventManager with this manager as sender, so views can refresh. A push with a
 * nonzero error code or a null body leaves the state untouched.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The player's mails (19004) and the contents read so far (19006).
public class MailManager : IManager
{
    public const string UPDATE_MAILS = "UPDATE_MAILS";
    public const string UPDATE_MAIL_CONTENTS = "UPDATE_MAIL_CONTENTS";

    private static MailManager _instance = new MailManager();
    public static MailManager instance { get { return _instance; } }

    public List<Update_mailsDown> mails = new List<Update_mailsDown>();
    public List<Update_mail_content_down> mailContents = new List<Update_mail_content_down>();
    public long showingMailId;                                  //正在看的邮件
    public List<KeyValuePair<int, int>> lastMailAttachments;    //刚领取的附件 (物品id, 数量)

    // 有未读的邮件
    public bool isHaveReadableMail
    {
        // Computed from the current list on each read, so it follows the latest UPDATE_MAILS push
        // without a cached flag.
        get { return mails.Exists(m => m.status == (int)MailStatus.UNREAD); }
    }

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<Update_mailsDown[]>>(PackageType.UPDATE_MAILS, _OnUpdateMails);
        ProtocolManager.AddListener<PtAction<Update_mail_content_down>>(PackageType.GET_MAIL_CONTENT, _OnMailContent);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_mailsDown[]>>(PackageType.UPDATE_MAILS, _OnUpdateMails);
        ProtocolManager.RemoveListener<PtAction<Update_mail_content_down>>(PackageType.GET_MAIL_CONTENT, _OnMailContent);
        mails.Clear();
        mailContents.Clear();
        showingMailId = 0;
    }

    private void _OnUpdateMails(int errCode, Update_mailsDown[] down)
    {
        if (errCode == 0 && down != null)
        {
            // The array is copied into a new list that replaces the old one, so mails missing from
            // the push disappear.
            mails = new List<Update_mailsDown>(down);
            EventManager.Dispatch(this, UPDATE_MAILS);
        }
    }

    private void _OnMailContent(int errCode, Update_mail_content_down down)
    {
        if (errCode == 0 && down != null)
        {
            // Dropping any older copy before adding keeps one entry per mail_id when the same mail
            // is opened again.
            mailContents.RemoveAll(m => m.mail_id == down.mail_id);
            mailContents.Add(down);
            EventManager.Dispatch(this, UPDATE_MAIL_CONTENTS);
        }
    }
}
