using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10004  选择角色进入游戏
/// </summary>
	[Cmd(10004, typeof(EnterGameDown), "选择角色进入游戏", true)]
	public class EnterGameCmd : Command
	{
	}
	
}
