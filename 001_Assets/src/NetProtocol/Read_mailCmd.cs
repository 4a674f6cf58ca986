/*
 * Declares command 19002 without a reply type; Read_mailUp sends several mail ids at once.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 19002 读邮件
    [Cmd(19002, null, "读邮件", true)]
    public class Read_mailCmd : Command
    {
    }

    public class Read_mailUp
    {
        public long[] mails;
    }
}
