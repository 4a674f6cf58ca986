using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10002  获取角色
/// </summary>
	[Cmd(10002, typeof(RoleList), "获取角色", true)]
	public class RoleListCmd : Command
	{
	}
	
}
