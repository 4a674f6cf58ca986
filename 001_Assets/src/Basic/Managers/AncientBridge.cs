using System.Reflection;

namespace Basic.Managers
{
    // Holds the game's assembly for the framework, handed over at start.
    public class AncientBridge
    {
        private static AncientBridge _instance = new AncientBridge();
        public static AncientBridge instance { get { return _instance; } }

        public Assembly gameAssembly { get; private set; }

        public void Init(Assembly assembly)
        {
            gameAssembly = assembly;
        }
    }
}
