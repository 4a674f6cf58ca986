/*
 * Holds a playerId that is set only through the constructor, because the class has no
 * parameterless constructor.
 */
namespace NetProtocol
{
    public class PlayerRobInfoUp
    {
        public long playerId;

        public PlayerRobInfoUp(long playerId)
        {
            this.playerId = playerId;
        }
    }
}
