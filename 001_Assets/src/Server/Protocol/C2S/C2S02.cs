using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10000  登陆
/// </summary>
	[Cmd(10000, typeof(PlayerBaseData[]), "登陆", true)]
	public class LoginCmd : Command
	{
	}
	
/// <summary>
/// 10009  登陆
/// </summary>
	[Cmd(10009, typeof(PlayerQzoneData[]), "登陆", true)]
	public class LoginQzoneCmd : Command
	{
	}
	
}
