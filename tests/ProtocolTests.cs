/*
 * Drives the client's ProtocolManager and SocketManager singletons against a GameServer on a local
 * socket. xUnit builds a new instance for each test, so each test gets its own server on a free
 * port and its own connection, and Dispose closes both. Requests are checked through the server's
 * logged lines. Replies reach listeners only while _Pump calls SocketManager.Update. Shared
 * singleton state is why the assembly turns off parallel runs.
 */
using System;
using System.IO;
using System.Threading;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The client's protocol code against the server stand-in, over a real socket.
    public class ProtocolTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which the constructor reads back from port.
        /// </summary>
        private readonly GameServer _server = new GameServer(0, ProtocolCodec.Describe, TextWriter.Null);

        public ProtocolTests()
        {
            // A sender left set by another test would otherwise watch these requests; the third
            // test sets its own and clears it again.
            ProtocolManager.instance.offlineSender = null;
            SocketManager.instance.Init();
            SocketWacher.instance.Connect("127.0.0.1", _server.port);
        }

        public void Dispose()
        {
            SocketManager.instance.socket.Close(true);
            _server.Stop();
        }

        /// <summary>
        /// Calls Update at least once, then until done is true or three seconds pass; a timeout
        /// does not fail, so each caller asserts afterwards.
        /// </summary>
        private static void _Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(3);
            do
            {
                SocketManager.instance.Update();
                Thread.Sleep(1);
            } while (!done() && DateTime.Now < end);
        }

        [Fact]
        public void A_request_reaches_the_server_decoded_and_its_reply_reaches_the_listener_until_removed()
        {
            ProtocolManager.instance.SendMessage(10000, new PlatformLoginUp { sn = 3, gameId = 77, platformAccount = "guest-9", ticket = "t", loginWay = 1 });
            Assert.True(_server.WaitForLines(1));
            // time was never set but is logged as 0.
            Assert.Equal("<- LoginCmd {\"sn\":3,\"gameId\":77,\"time\":0,\"platformAccount\":\"guest-9\",\"ticket\":\"t\",\"loginWay\":1}", _server.lines[0]);

            int err = -1;
            PlayerBaseData[] roles = null;
            PtAction<PlayerBaseData[]> onRoles = (int errCode, PlayerBaseData[] down) => { err = errCode; roles = down; };
            ProtocolManager.AddListener(10000, onRoles);
            // A reply may name its packet LoginCmd or 10000; both reach the listener added for
            // 10000.
            _server.Send(ProtocolCodec.BuildReply("LoginCmd", "[{\"id\":7,\"level\":12,\"name\":\"Ann\"}]"));
            _Pump(() => roles != null);
            Assert.Equal(0, err);
            Assert.Equal(7, roles[0].id);
            Assert.Equal(12, roles[0].level);
            Assert.Equal("Ann", roles[0].name);

            // The third argument is the error code, 0 when omitted; the empty array body replaces
            // roles.
            _server.Send(ProtocolCodec.BuildReply("10000", "[]", 5));
            _Pump(() => err == 5);
            Assert.Equal(5, err);
            Assert.Empty(roles);

            ProtocolManager.RemoveListener(10000, onRoles);
            err = -1;
            bool other = false;
            PtAction<PlayerBaseData[]> onOther = (int errCode, PlayerBaseData[] down) => other = true;
            ProtocolManager.AddListener(10000, onOther);
            // onRoles is gone, so only onOther runs and err stays at -1.
            _server.Send(ProtocolCodec.BuildReply("10000", "[]"));
            _Pump(() => other);
            ProtocolManager.RemoveListener(10000, onOther);
            Assert.True(other);
            Assert.Equal(-1, err);
        }

        [Fact]
        public void An_untyped_listener_gets_the_error_code_and_the_body()
        {
            object[] got = null;
            Action<object[]> onEnter = args => got = args;
            ProtocolManager.AddListener(10004, onEnter);
            _server.Send(ProtocolCodec.BuildReply("10004", "{\"curTimeZone\":8,\"curTime\":1000}", 2));
            _Pump(() => got != null);
            ProtocolManager.RemoveListener(10004, onEnter);
            Assert.Equal(2, (int)got[0]);
            Assert.Equal(1000, ((EnterGameDown)got[1]).curTime);
        }
    
        [Fact]
        public void The_offline_sender_watches_a_request_until_its_reply_and_skips_ignored_codes()
        {
            ProtocolManager.instance.offlineSender = new SimpleSender();
            int before = SenderWatcher.instance.sendCount;
            // Only 13001 is watched: the count rises by one and falls back to before once 13001's
            // reply arrives, so 10006 is a skipped code.
            ProtocolManager.instance.SendMessage(10006);
            ProtocolManager.instance.SendMessage(13001);
            Assert.True(_server.WaitForLines(2));
            Assert.Equal(before + 1, SenderWatcher.instance.sendCount);

            _server.Send(ProtocolCodec.BuildReply("13001", "{}"));
            _Pump(() => SenderWatcher.instance.sendCount == before);
            ProtocolManager.instance.offlineSender = null;
            Assert.Equal(before, SenderWatcher.instance.sendCount);
        }
    }
}
