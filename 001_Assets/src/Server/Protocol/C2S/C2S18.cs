using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 11000  
/// </summary>
	[Cmd(11000, typeof(BindMailDown), "bind mail with user account", true)]
	public class BindMailCmd : Command
	{
	}
	
/// <summary>
/// 11001  
/// </summary>
	[Cmd(11001,null, "find psd", true)]
	public class BackPsdCmd : Command
	{
	}
	
}
