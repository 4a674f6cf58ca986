using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10006  Ping
/// </summary>
	[Cmd(10006, typeof(PingResult), "Ping", true)]
	public class PingCmd : Command
	{
	}
	
}
