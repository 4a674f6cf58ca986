/*
 * Binds command 19004, fetching mails, to an array of Update_mailsDown, each listing attachments
 * as template id and count pairs; MailStatus names only UNREAD, at 0.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 19004 获取邮件
    [Cmd(19004, typeof(Update_mailsDown[]), "获取邮件", true)]
    public class Update_mailsCmd : Command
    {
    }

    public class Update_mailsDown
    {
        public long mail_id;
        public string title;
        public string sender;
        public long stamp;      //秒
        public int status;
        public Mail_attach_items[] mail_attach_items;
    }

    public class Mail_attach_items
    {
        public int tplId;
        public int count;
    }

    public enum MailStatus
    {
        UNREAD = 0,
    }
}
