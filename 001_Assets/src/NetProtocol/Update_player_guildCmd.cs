/*
 * Defines command 30011, tagged with Update_player_guildDown. It holds a guild id with int office,
 * contribute, point and rob_point values.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(30011, typeof(Update_player_guildDown), "get player informaiton in guild",true)]
	public class Update_player_guildCmd : Command
	{
	}
	public class Update_player_guildDown
	{
		 public long guild_id;
        public  int office;
        public  int contribute;
        public  int point;
        public  int rob_point;
    }
}
