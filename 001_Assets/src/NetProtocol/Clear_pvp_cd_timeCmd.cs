/*
 * Defines command 22004, which passes null instead of a Down type and declares no payload classes.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(22004, null,"清除pvp的cd时间",true)]
	public class Clear_pvp_cd_timeCmd : Command
	{
	}
}
