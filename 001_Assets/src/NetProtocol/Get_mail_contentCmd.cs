/*
 * Binds command 19006, fetching a mail's body, to Update_mail_content_down; the up type sends a
 * mail id, the down type returns an id and the content.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 19006 获取邮件内容
    [Cmd(19006, typeof(Update_mail_content_down), "获取邮件内容", true)]
    public class Get_mail_contentCmd : Command
    {
    }

    public class Update_mail_content_up
    {
        public long mail_id;
    }

    public class Update_mail_content_down
    {
        public long mail_id;
        public string content;
    }
}
