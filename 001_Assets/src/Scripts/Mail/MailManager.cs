using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The mailbox: the mails from the server (19004), the contents read so far (19006).
public class MailManager : IManager
{
    public const string UPDATE_MAILS = "UPDATE_MAILS";
    public const string UPDATE_MAIL_CONTENTS = "UPDATE_MAIL_CONTENTS";

    private static MailManager _instance = new MailManager();
    public static MailManager instance
    {
        get { return _instance; }
    }

    private List<Update_mailsDown> _mails = new List<Update_mailsDown>();
    private List<Update_mail_content_down> _mailContents = new List<Update_mail_content_down>();

    // 正在打开的邮件
    public long showingMailId;
    // 最近领取的邮件附件 (物品id, 数量), 领取成功后提示
    public List<KeyValuePair<int, int>> lastMailAttachments;

    // 新的在前
    public List<Update_mailsDown> mails
    {
        get { return _mails; }
    }

    public List<Update_mail_content_down> mailContents
    {
        get { return _mailContents; }
    }

    // 有未读的邮件
    public bool isHaveReadableMail
    {
        get { return _mails.Exists(m => m.status == (int)MailStatus.UNREAD); }
    }

    public void Init()
    {
        _mails = new List<Update_mailsDown>();
        _mailContents = new List<Update_mail_content_down>();
        showingMailId = 0;
        lastMailAttachments = null;
        ProtocolManager.AddListener<PtAction<Update_mailsDown[]>>(PackageType.UPDATE_MAILS, _OnUpdateMails);
        ProtocolManager.AddListener<PtAction<Update_mail_content_down>>(PackageType.GET_MAIL_CONTENT, _OnMailContent);
        ProtocolManager.AddListener(PackageType.READ_MAIL, _OnReadMail);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_mailsDown[]>>(PackageType.UPDATE_MAILS, _OnUpdateMails);
        ProtocolManager.RemoveListener<PtAction<Update_mail_content_down>>(PackageType.GET_MAIL_CONTENT, _OnMailContent);
        ProtocolManager.RemoveListener(PackageType.READ_MAIL, _OnReadMail);
        _mails.Clear();
        _mailContents.Clear();
        showingMailId = 0;
        lastMailAttachments = null;
    }

    // 服务器给出整个邮箱
    private void _OnUpdateMails(int errCode, Update_mailsDown[] down = null)
    {
        if (errCode != 0)
        {
            return;
        }
        _mails = down == null ? new List<Update_mailsDown>() : new List<Update_mailsDown>(down);
        _mails.Sort((a, b) => b.stamp.CompareTo(a.stamp));
        _mailContents.RemoveAll(c => !_mails.Exists(m => m.mail_id == c.mail_id));
        EventManager.Dispatch(this, UPDATE_MAILS);
    }

    private void _OnMailContent(int errCode, Update_mail_content_down down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        _mailContents.RemoveAll(c => c.mail_id == down.mail_id);
        _mailContents.Add(down);
        EventManager.Dispatch(this, UPDATE_MAIL_CONTENTS);
    }

    // 读过 (领过附件) 后重新拉取邮箱
    private void _OnReadMail(int errCode)
    {
        if (errCode == 0)
        {
            ProtocolManager.Send(PackageType.UPDATE_MAILS, null);
        }
    }
}
