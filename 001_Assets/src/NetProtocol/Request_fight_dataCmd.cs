/*
 * Defines command 24001, tagged with Request_fight_dataDown, which holds a byte array; command
 * 28003 names the same type. Up sends a long id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(24001, typeof(Request_fight_dataDown), "PVP请求战报",true)]
	public class Request_fight_dataCmd : Command
	{
	}
	public class Request_fight_dataUp
	{
		public long fight_data_id;
	}
	public class Request_fight_dataDown
	{
		public byte[] fight_data;
	}
}
