namespace NetProtocol
{
    // A friend of the invite list.
    public class GetFriendMsgDown
    {
    }
}
