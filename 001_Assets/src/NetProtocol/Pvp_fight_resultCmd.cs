/*
 * Defines command 22003 with a null attribute type. Its Up class sends a short is_win, a
 * SpecialData and raw fight bytes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(22003, null, "pvp战斗结算", true)]
	public class Pvp_fight_resultCmd : Command {}
	public class Pvp_fight_resultUp{
	public short is_win;		//是否胜利
	public SpecialData process;
	public byte[] fight_data;			//二进制文件
}
public class Rewards{
}
}
