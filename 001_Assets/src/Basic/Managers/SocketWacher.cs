using System;

namespace Basic.Managers
{
    // Opens the game's connection and tells when it is up; socketConnected is raised on the main thread
    // from SocketManager.Update.
    public class SocketWacher
    {
        public static readonly SocketWacher instance = new SocketWacher();

        public event Action socketConnected;

        private string _ip;
        private int _port;

        public void Connect(string ip, int port)
        {
            _ip = ip;
            _port = port;
            SocketManager.instance.socket.Connect(ip, port);
        }

        // Connects again to the last address.
        public void Reconnect()
        {
            if (_ip != null)
            {
                SocketManager.instance.socket.Connect(_ip, _port);
            }
        }

        internal void OnConnected()
        {
            if (socketConnected != null)
            {
                socketConnected();
            }
        }
    }
}
