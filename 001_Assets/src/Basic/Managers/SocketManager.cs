using System;
using System.Collections.Concurrent;
using Basic.Net.Sockets;

namespace Basic.Managers
{
    // Owns the game's socket. What the socket reports on its own threads is queued and run on the main thread
    // by Update, once a frame.
    public class SocketManager
    {
        public static readonly SocketManager instance = new SocketManager();

        public readonly ClientSocket socket = new ClientSocket();

        private readonly ConcurrentQueue<Action> _events = new ConcurrentQueue<Action>();

        private SocketManager()
        {
            socket.onConnected = () => _events.Enqueue(SocketWacher.instance.OnConnected);
            socket.onReceive = payload => _events.Enqueue(() => ProtocolManager.instance.Receive(payload));
        }

        public void Init()
        {
            NetManager.sendFunction = po => socket.Send(po.ToByteArray());
        }

        public void Reconnect()
        {
            SocketWacher.instance.Reconnect();
        }

        public void Update()
        {
            Action action;
            while (_events.TryDequeue(out action))
            {
                action();
            }
        }
    }
}
