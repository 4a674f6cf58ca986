/*
 * Defines command 30009 with a null attribute type. Its Up class carries an int diamond_count.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(30009, null, "contribute to guild",true)]
	public class Guild_contributeCmd : Command
    {
    }
    public class Guild_contributeUp
    {
        public int diamond_count;
    }
}
