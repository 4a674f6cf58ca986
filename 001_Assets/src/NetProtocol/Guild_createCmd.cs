/*
 * Defines command 30001, tagged with Guild_createDown. Up sends a guild_name string, and Down
 * returns a long guild_id.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(30001, typeof(Guild_createDown), "create a guild", true)]
	public class Guild_createCmd : Command
	{
    }
    public class Guild_createUp
    {
        public string guild_name;
    }
    public class Guild_createDown
    {
        public long guild_id;
    }
}
