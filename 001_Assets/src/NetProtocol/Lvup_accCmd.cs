/*
 * Defines command 30006 with a null attribute type. Lvup_accUp carries an int type.
 */
using Basic.Net.Protocol; 
namespace NetProtocol
{
	[Cmd(30006, null, "make guild level up quickly",true)]
	public class Lvup_accCmd : Command
	{
    }
    public class Lvup_accUp
    {
        public int type;
    }
}
