// Stand-in for the JPush push-notification SDK (which can't be had here): the device's alias is kept, nothing is sent.
namespace JPush
{
    public static class JPushBinding
    {
        public static string alias { get; private set; }

        public static void setAlias(string alias)
        {
            JPushBinding.alias = alias;
        }
    }
}
