/*
 * Defines command 21010, tagged with the array type Player_pet_list[]. Player_pet_list is also
 * nested in Player_list_hero for command 21004.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(21010, typeof(Player_pet_list[]), "玩家排行英雄详细信息", true)]
	public class Pvp_PlayerPetCmd : Command {}
	public class Pvp_PlayerPet_dataUp{
	public long playerId;
}
public class Player_pet_list{
	public int cfg_pet_id;
	public int grade;
	public int hero_level;
	public int star;
    public int queue;
}
}
