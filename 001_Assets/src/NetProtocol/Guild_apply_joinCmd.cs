/*
 * Defines command 30002 with a null attribute type. Guild_apply_joinUp carries a guild_id.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
    [Cmd(30002, null, "apply join guild", true)]
    public class Guild_apply_joinCmd : Command
    {

    }
    public class Guild_apply_joinUp
    {
        public long guild_id;
    }
}
