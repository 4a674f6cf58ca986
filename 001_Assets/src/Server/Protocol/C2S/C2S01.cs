using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10001  断线重连
/// </summary>
	[Cmd(10001, null, "断线重连", false)]
	public class ReconnectCmd : Command
	{
	}
	
/// <summary>
/// 10007  服务器下发下线通知
/// </summary>
	[Cmd(10007, typeof(LogOutData), "服务器下发下线通知", true)]
	public class LogOutCmd : Command
	{
	}
	
}
