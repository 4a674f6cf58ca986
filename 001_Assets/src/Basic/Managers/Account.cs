namespace Basic.Managers
{
    // The player's game account as the server bound it (saved on the device).
    public class Account
    {
        public string udid;
        public long userId;
        public string mail;
    }
}
