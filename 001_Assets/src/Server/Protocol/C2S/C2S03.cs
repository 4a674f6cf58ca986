using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 10032  
/// </summary>
	[Cmd(10032, typeof(DeviceLoginDown), "quick login", true)]
	public class QuickLoginCmd : Command
	{
	}
	
/// <summary>
/// 10033  
/// </summary>
	[Cmd(10033, typeof(DeviceLoginDown), "mail login", true)]
	public class MailLoginCmd : Command
	{
	}
	
/// <summary>
/// 10034  
/// </summary>
	[Cmd(10034,null, "back psd by mail", true)]
	public class BackPsdByMailCmd : Command
	{
	}
	
}
