using Basic.Net.Protocol;

namespace NetProtocol
{
/// <summary>
/// 13112  获取战队边框
/// </summary>
	[Cmd(13112, typeof(GetFrameDown), "获取战队边框", true)]
	public class GetPlayerFrameDown_Cmd : Command
	{
	}
}
