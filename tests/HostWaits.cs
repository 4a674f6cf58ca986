using System;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public static class HostWaits
    {
        // Every test's server stand-in takes a free port rather than the setting's, which another run may hold.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseFreePorts()
        {
            GameConfig.PORT = 0;
        }

        // Frames until the login has connected to the server stand-in and asked the server list: the game's one
        // connection, which the tests then share.
        public static void WaitForLoginConnection(this GameHost host)
        {
            // Returns after at most 300 frames even if the request never came, so callers get no
            // failure from this wait.
            for (int i = 0; i < 300 && !Array.Exists(host.server.lines, l => l.StartsWith("<- Get_server_listCmd ")); i++)
            {
                host.Frames(1);
                Thread.Sleep(1);
            }
        }

        // The last packet named cmd that the server got from the client, once it has one (null after two seconds).
        public static string LastSent(this GameHost host, string cmd)
        {
            // The trailing space keeps a longer name from matching: "LoginCmd" does not match "<-
            // LoginCmdX {}". The second test takes a packet sent with no body.
            Predicate<string> named = l => l.StartsWith("<- " + cmd + " ") || l == "<- " + cmd;
            // At most 200 sleeps of 10 ms. No frames run here, only the wall clock passes.
            for (int i = 0; i < 200 && !Array.Exists(host.server.lines, named); i++)
            {
                Thread.Sleep(10);
            }
            // Takes the latest of several matching packets, not the first.
            return Array.FindLast(host.server.lines, named);
        }

        // The text of the latest hint shown.
        public static string LastHint(this GameHost host)
        {
            Transform layer = Scene.Instance.uiLayer2D;
            // Searches from the last child, skipping inactive ones, so an active hint later in the
            // layer wins.
            for (int i = layer.childCount - 1; i >= 0; i--)
            {
                GameObject go = layer.GetChild(i).gameObject;
                if (go.name == "GUI_Hint" && go.activeSelf)
                {
                    return (UIUtil.GetChildByName<UILabel>(go, "Label", true) ?? go.GetComponent<UILabel>()).text;
                }
            }
            return null;
        }

        // The next packet named cmd that the server got from the client, reading on from line read.
        public static string NextSent(this GameHost host, ref int read, string cmd)
        {
            while (true)
            {
                for (int i = 0; i < 300 && host.server.lines.Length <= read; i++)
                {
                    host.Frames(1);
                    Thread.Sleep(2);
                }
                Assert.True(host.server.lines.Length > read, "no " + cmd + " after:\n" + string.Join("\n", host.server.lines));
                // Lines that do not match are consumed too, so a later call never sees them.
                string line = host.server.lines[read++];
                if (line.StartsWith("<- " + cmd + " ") || line == "<- " + cmd)
                {
                    return line;
                }
            }
        }
    }
}
