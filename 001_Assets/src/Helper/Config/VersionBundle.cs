namespace Helper.Config
{
    // One resource bundle: its id, where it is loaded from, the player level that needs it (0: always) and its size in bytes.
    public class VersionBundle
    {
        public string id;
        public string url;
        public int level;
        public uint size;
    }
}
