namespace NetProtocol
{
    // 17001's reply: the arena's reward table.
    public class Pvp_reward_tplDown
    {
    }
}
