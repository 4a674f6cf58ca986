using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 13001  拉取玩家信息
/// </summary>
	[Cmd(13001, typeof(PlayerData), "拉取玩家信息", true)]
	public class GetPlayerInfoCmd : Command
	{
	}
	
}
