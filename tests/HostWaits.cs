using System;
using System.Threading;
using Host;

namespace Tests
{
    public static class HostWaits
    {
        // Frames until the login has connected to the server stand-in and asked the server list: the game's one
        // connection, which the tests then share.
        public static void WaitForLoginConnection(this GameHost host)
        {
            for (int i = 0; i < 300 && !Array.Exists(host.server.lines, l => l.StartsWith("<- Get_server_listCmd ")); i++)
            {
                host.Frames(1);
                Thread.Sleep(1);
            }
        }
    }
}
