using System;
using Basic.Net.Sockets;

namespace Basic.Managers
{
    // Where packages leave the client: SocketManager.Init sets sendFunction to write a frame on its socket.
    public static class NetManager
    {
        public static Action<PackageOut> sendFunction;
    }
}
