/*
 * Defines command 30005 with a null attribute type. Its Up class carries an int type and an int
 * sub_type.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(30005, null, "make guild level up", true)]
	public class Lvup_guild_buildingCmd : Command
	{
    }
    public class Lvup_guild_buildingUp
    {
        public int type;//大类
        public int sub_type;
    }
}
