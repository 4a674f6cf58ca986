using PureMVC.Patterns;

// The player's proxy: the server's mode (0: a test server, where chat takes gm lines from anyone).
public class PlayerProxy : Proxy
{
    public new static string NAME = "PlayerProxy";

    public int serverMode;

    public PlayerProxy() : base(NAME)
    {
    }
}
