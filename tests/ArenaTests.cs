using System;
using System.IO;
using System.Threading;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // The arena's proxy and PVPCmd, registered as PVPModule registers them, against the server stand-in:
    // the requests that its notifications send and what it keeps of the replies.
    public class ArenaTests : IDisposable
    {
        private readonly GameServer _server = new GameServer(0, ProtocolCodec.Describe, TextWriter.Null);
        private readonly string[] _cmds = { NotificationConst.CHECK_CHALLENGE_TIME, NotificationConst.GET_PVP_RECORD_PANEL_INFO,
            NotificationConst.REQUEST_PVP_RECORD, NotificationConst.SHARE_PVP_RECORD, NotificationConst.UPDATE_PVP_PANEL };

        public ArenaTests()
        {
            ProtocolManager.instance.offlineSender = null;
            SocketManager.instance.Init();
            SocketWacher.instance.Connect("127.0.0.1", _server.port);
            Facade.Instance.RegisterProxy(new PVPProxy());
            foreach (string name in _cmds)
            {
                Facade.Instance.RegisterCommand(name, typeof(PVPCmd));
            }
        }

        public void Dispose()
        {
            foreach (string name in _cmds)
            {
                Facade.Instance.RemoveCommand(name);
            }
            Facade.Instance.RemoveProxy(PVPProxy.NAME);
            SocketManager.instance.socket.Close(true);
            _server.Stop();
        }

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
        public void The_arena_asks_its_ranks_and_rewards_then_its_info_and_challenge_times()
        {
            Facade.Instance.SendNotification(NotificationConst.UPDATE_PVP_PANEL);
            Facade.Instance.SendNotification(NotificationConst.CHECK_CHALLENGE_TIME);
            Assert.True(_server.WaitForLines(4));
            Assert.StartsWith("<- Player_rankCmd", _server.lines[0]);
            Assert.StartsWith("<- Pvp_reward_tplCmd", _server.lines[1]);
            Assert.StartsWith("<- Pvp_player_infoCmd", _server.lines[2]);
            Assert.StartsWith("<- PVPCheckChallengeTime", _server.lines[3]);

            PVPProxy proxy = Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
            _server.Send(ProtocolCodec.BuildReply("21007", "{\"rank_player_list\":[{\"nickname\":\"B\",\"rank\":2},{\"nickname\":\"A\",\"rank\":1}]}"));
            _Pump(() => proxy.player_RankDown != null);
            Assert.Equal("A", proxy.player_RankDown.rank_player_list[0].nickname);
        }

        [Fact]
        public void Fight_records_come_newest_first_and_one_is_replayed_or_shared_to_the_world()
        {
            PVPProxy proxy = Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
            Facade.Instance.SendNotification(NotificationConst.GET_PVP_RECORD_PANEL_INFO);
            _server.Send(ProtocolCodec.BuildReply("24000", "[{\"fightRecordId\":5,\"fight_time\":10,\"player_name\":\"Old\"},{\"fightRecordId\":6,\"fight_time\":20,\"player_name\":\"New\",\"win_or_lose\":1}]"));
            _Pump(() => proxy.get_Fight_RecordDown != null);
            Assert.Equal("New", proxy.get_Fight_RecordDown[0].player_name);

            Facade.Instance.SendNotification(NotificationConst.REQUEST_PVP_RECORD, 6L);
            proxy.index = 0;
            Facade.Instance.SendNotification(NotificationConst.SHARE_PVP_RECORD, 6L, ((int)PVPCmd.ShareType.World).ToString());
            Assert.True(_server.WaitForLines(5));
            Assert.Contains("<- Get_Fight_RecordCmd", _server.lines[2]);
            Assert.Contains("\"fight_data_id\":6", _server.lines[3]);
            Assert.Contains("\"type\":2", _server.lines[4]);
            Assert.Contains("\"fightId\":6", _server.lines[4]);
            Assert.Contains("\"isWin\":true", _server.lines[4]);
        }

        [Fact]
        public void Bought_times_and_the_defended_notice_update_what_the_arena_keeps()
        {
            PVPProxy proxy = Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
            PVPManager.instance.isOperate = false;
            _server.Send(ProtocolCodec.BuildReply("21004", "{\"pvp_times\":0,\"pvp_internal_time\":300,\"pvp_fight_players\":[]}"));
            _Pump(() => proxy.pvp_player_down != null);
            _server.Send(ProtocolCodec.BuildReply("21006", "{\"pvp_times\":5,\"pvp_buy_times\":1}"));
            _server.Send(ProtocolCodec.BuildReply("22004", "{}"));
            _server.Send(ProtocolCodec.BuildReply("21008", "{}"));
            _Pump(() => PVPManager.instance.isOperate);
            Assert.Equal(5, proxy.pvp_player_down.pvp_times);
            Assert.Equal(1, proxy.pvp_player_down.buy_pvp_time);
            Assert.Equal(0, proxy.pvp_player_down.pvp_internal_time);
            Assert.True(PVPManager.instance.isOperate);
        }
    }
}
