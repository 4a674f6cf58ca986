using Basic.Net.Protocol;
/// <summary>
/// *Command.cs文件是自动生成的，请勿修改
/// </summary>
namespace NetProtocol
{
/// <summary>
/// 12900  get a copy dynamic data
/// </summary>
	[Cmd(12900, typeof(Get_copy_dataDown), "get a copy dynamic data", true)]
	public class Get_copy_dataCmd : Command
	{
	}
	
/// <summary>
/// 12901  update a copy's dynamic data
/// </summary>
	[Cmd(12901, typeof(Update_copy_dataDown), "update a copy's dynamic data", true)]
	public class Update_copy_dataCmd : Command
	{
	}
	
/// <summary>
/// 12902  enter a copy
/// </summary>
	[Cmd(12902, typeof(Enter_copy_dataDown), "enter a copy", true)]
	public class Enter_copy_dataCmd : Command
	{
	}
	
/// <summary>
/// 12903  get a copy's reward
/// </summary>
	[Cmd(12903,null, "get a copy's reward", true)]
	public class Get_copy_rewardCmd : Command
	{
	}
	
/// <summary>
/// 12904  wipe copys
/// </summary>
	[Cmd(12904, typeof(Wipe_copyDown[]), "wipe copys", false)]
	public class Wipe_copyCmd : Command
	{
	}
	
/// <summary>
/// 12905  reset elite wipe times
/// </summary>
	[Cmd(12905, typeof(Reset_Elite_Wipe_TimeUp), "wipe copys", true)]
	public class Reset_Elite_Wipe_TimeUpCmd : Command
	{
	}
	
}
