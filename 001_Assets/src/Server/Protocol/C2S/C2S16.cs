using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10005  拉取隐藏模块
/// </summary>
	[Cmd(10005, typeof(HideModuleDown), "拉取隐藏模块", true)]
	public class HideModuleCmd : Command
	{
	}
	
}
