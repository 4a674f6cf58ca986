namespace Basic.Managers
{
    // Counts the packages sent that still wait for their reply.
    public class SenderWatcher
    {
        public static readonly SenderWatcher instance = new SenderWatcher();

        private int _sendCount;

        public int sendCount { get { return _sendCount; } }

        public void OnSend()
        {
            ++_sendCount;
        }

        public void OnReceive()
        {
            if (_sendCount > 0)
            {
                --_sendCount;
            }
        }
    }
}
