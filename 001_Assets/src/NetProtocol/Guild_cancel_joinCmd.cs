/*
 * Defines command 30003 with a null attribute type. Guild_cancel_joinUp carries a guild_id.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
    [Cmd(30003, null, "cancel join a guild", true)]
    public class Guild_cancel_joinCmd : Command
	{
    }
    public class Guild_cancel_joinUp
    {
        public long guild_id;
    }
}
