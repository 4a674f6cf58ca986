using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10003  创建角色
/// </summary>
	[Cmd(10003, typeof(CreatRoleResult), "创建角色", true)]
	internal class CreatRoleCmd : Command
	{
	}
	
}
