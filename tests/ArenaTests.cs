/*
 * Drives the arena through a hosted game, checking what the client sends against the replies fed
 * to it. Each test starts a GameHost, waits for the login connection and adds PVPModule. Replies
 * go in through the host's Server call or the server's Send. The client's packets are read back
 * from the server's line log, whose entries start with "<- " and the command name. The helpers
 * pump frames until a condition holds or about three seconds pass. A missing packet therefore
 * shows up as a failed assertion rather than a hang. A reply only takes effect once frames run
 * after it, and a panel is tapped by path only after frames have let it appear.
 */
using System;
using System.Collections.Generic;
using Host;
using NetProtocol;
using System.IO;
using System.Threading;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // The arena as the loading panel starts it (PVPModule), against the server stand-in: the requests that
    // its notifications send, what it keeps of the replies, and a challenge fought to its settlement.
    public class ArenaTests : IDisposable
    {
        /// <summary>
        /// The host writes its output to TextWriter.Null, so nothing is printed during the tests.
        /// </summary>
        private readonly GameHost _host = new GameHost(TextWriter.Null);
        private readonly GameServer _server;

        /// <summary>
        /// Two frames run before the server reference is read. offlineSender is cleared before the
        /// constructor waits for the login connection. PVPModule is added last, and its start sends
        /// the rank and reward requests that the rank test reads as the first two arena lines.
        /// </summary>
        public ArenaTests()
        {
            _host.Start();
            _host.Frames(2);
            _server = _host.server;
            ProtocolManager.instance.offlineSender = null;
            _host.WaitForLoginConnection();
            ModuleManager.instance.AddAdditionalModule(typeof(PVPModule));
        }

        /// <summary>
        /// The host goes first. Then the player and hero singletons are emptied so the next test's
        /// Init starts from nothing.
        /// </summary>
        public void Dispose()
        {
            _host.Dispose();
            HeroManager.instance.Clear();
            PlayerManager.instance.Clear();
        }

        /// <summary>
        /// This is a do-while loop, so at least one frame runs even when done already holds. Each
        /// pass runs one frame and sleeps 1 ms. A timeout does not throw; the caller's own
        /// assertion reports it.
        /// </summary>
        private void _Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(3);
            do
            {
                _host.Frames(1);
                Thread.Sleep(1);
            } while (!done() && DateTime.Now < end);
        }

        // The arena's packets, without the login's server list asked at the start.
        private string[] _Lines(int n)
        {
            // The filter runs again on every call, so it sees lines added while frames are pumped.
            Func<string[]> arena = () => Array.FindAll(_server.lines, l => !l.StartsWith("<- Get_server_listCmd "));
            // The wait stops at n or more lines, so the result may hold more than n lines, or
            // fewer if the three seconds run out.
            _Pump(() => arena().Length >= n);
            return arena();
        }

        /// <summary>
        /// The space after the command name keeps a command that is a prefix of a longer name from
        /// matching. FindLast returns the newest such packet, and the method returns null if none
        /// arrives in time.
        /// </summary>
        private string _Sent(string cmd)
        {
            _Pump(() => Array.Exists(_server.lines, l => l.StartsWith("<- " + cmd + " ")));
            return Array.FindLast(_server.lines, l => l.StartsWith("<- " + cmd + " "));
        }

        // Challenging from the arena: the formation's fight button asks the fight (22002); the reply's
        // opponent is fought to the end, whose result is settled (22003) and the reward panel shown.
        [Fact]
        public void A_challenge_asks_the_fight_whose_end_is_settled_and_shows_the_reward()
        {
            AccountManager.instance.gameServer = new ServerList { serverNo = 1 };
            PlayerManager.instance.Init();
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            // The player reply makes this player 7 at level 30. The hero update gives heroes 2001
            // and 2002, and the assertion below confirms the second landed after two frames.
            _host.Server("13001", "{\"playerId\":7,\"playerLevel\":30}");
            _host.Server("Update_heroCmd", "[{\"player_id\":7,\"pet_id\":2001,\"tone\":1,\"star_level\":1,\"level\":30},"
                + "{\"player_id\":7,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":30}]");
            _host.Frames(2);
            Assert.NotNull(HeroManager.instance.GetHeroByPetid(2002));
            (Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy).currentChallengePlayerId = 9;

            // The proxy's challenged player was set to 9 just above, which is why the fight
            // request must carry opp_player_id 9.
            Facade.Instance.SendNotification(NotificationConst.CHALLENGE_PLAYER);
            _host.Frames(10);
            // Two heroes are placed, from the first and third formation lists, with ten frames
            // after each tap, before the fight button sends the request.
            _host.Tap("GUI_FormationPanel/firstPhalanx/item0");
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/btnFight");
            Assert.Contains("\"opp_player_id\":9", _Sent("Request_pvp_battleCmd"));
            // The fight reply gives the opponent a single level-1 hero 2001 and carries factor
            // 1000.
            _host.Server("22002", "{\"factor\":1000,\"opp_player_id\":9,\"addExp\":5,\"opp_heroes\":[{\"hero_id\":2001,\"hero_grade\":1,"
                + "\"hero_star\":1,\"hero_lv\":1,\"hero_skills\":[],\"hero_equips\":[]}]}");
            string line = null;
            // The fight is awaited for at most 3000 frames with no sleep. The loop stops as soon
            // as the result packet shows in the log.
            for (int i = 0; i < 30 * 100 && line == null; i++)
            {
                _host.Frames(1);
                line = Array.Find(_server.lines, l => l.StartsWith("<- Pvp_fight_resultCmd "));
            }
            // The result's JSON must begin with is_win set to 1000.
            Assert.StartsWith("<- Pvp_fight_resultCmd {\"is_win\":1000,", line);
            // An empty settlement reply is enough for the reward panel to open within five frames.
            _host.Server("22003", "{}");
            _host.Frames(5);
            Assert.NotNull(UnityEngine.GameObject.Find("GUI_CopyReward"));
            _host.Frames(10);
            Assert.Contains("labelExpFull (inactive)", _host.Show("GUI_CopyReward/phalanxHero/item0")); // no exp given
        }

        // The arena asks its ranks and rewards (21007, 17001) as it starts; the arena panel's rank button asks the
        // ranks again and the rank panel lists those kept, first rank first.
        [Fact]
        public void The_arena_asks_its_ranks_at_start_which_the_rank_button_lists()
        {
            // These lines are read before any test setup, so both requests come from the module's
            // start, rank first.
            string[] lines = _Lines(2);
            Assert.StartsWith("<- Player_rankCmd", lines[0]);
            Assert.StartsWith("<- Pvp_reward_tplCmd", lines[1]);
            PlayerManager.instance.Init();
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            _host.Server("13001", "{\"playerId\":7,\"playerLevel\":30}");
            // The ranks are given out of order, Second before First, so the order check below
            // proves the panel sorts them.
            _host.Server("21007", "{\"rank_player_list\":[{\"nickname\":\"Second\",\"rank\":2},{\"nickname\":\"First\",\"rank\":1}]}");
            Facade.Instance.SendNotification("SHOW_PVP_PANEL");
            _host.Frames(2);
            _host.Tap("GUI_PVPPanel/btnPVPRank");
            // The start already sent one rank request, so a count of two means the button asked
            // again.
            Func<int> asked = () => Array.FindAll(_server.lines, l => l.StartsWith("<- Player_rankCmd")).Length;
            _Pump(() => asked() == 2);
            Assert.Equal(2, asked());
            _host.Frames(2);
            string ranks = _host.Show("GUI_AllRankPanel/con1PVP/phx1PvP");
            // The Show output is passed as the message, so a failure prints the whole panel.
            Assert.True(ranks.IndexOf("First") >= 0 && ranks.IndexOf("First") < ranks.IndexOf("Second"), ranks);
        }

        // The record panel as the arena opens it asks the records (24000), newest first; a record's button asks
        // its fight (24001) whose data the replay panel shows, its share button sends it to the world chat (28001).
        [Fact]
        public void A_fight_record_from_the_record_panel_is_replayed_or_shared_to_the_world()
        {
            // The chat module is added here because the share step at the end goes to the world
            // chat.
            ModuleManager.instance.AddAdditionalModule(typeof(com.BelleNix.Chat.ChatMoudule));
            PlayerManager.instance.Init();
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            _host.Server("13001", "{\"playerId\":7,\"playerLevel\":30}");
            Facade.Instance.SendNotification("SHOW_PVP_FIGHT_RECORD_PANEL");
            Assert.NotNull(_Sent("Get_Fight_RecordCmd"));
            // The two records are given oldest first, with fight times 10 then 20. Finding New in
            // item0 confirms the newest-first order.
            _host.Server("24000", "[{\"fightRecordId\":5,\"fight_time\":10,\"player_name\":\"Old\"},{\"fightRecordId\":6,\"fight_time\":20,\"player_name\":\"New\",\"win_or_lose\":1}]");
            _host.Frames(2);
            Assert.Contains("New", _host.Show("GUI_PVPFightRecordPanel/phalanx/item0"));

            // Tapping item0 selects record 6, the New one, so the data request must name
            // fight_data_id 6.
            _host.Tap("GUI_PVPFightRecordPanel/phalanx/item0/btnSelectRecord");
            Assert.Contains("\"fight_data_id\":6", _Sent("Request_fight_dataCmd"));
            // One one-hero team serves both sides of the record. The record is serialized by
            // DotaProxy and sent Base64-encoded in fight_data.
            HeroDynamicData[] team = { new HeroDynamicData { tplID = 2001, grade = 1, star = 1, level = 1 } };
            byte[] record = DotaProxy.SerializeDotaSaveData(new[] { new MatchData { atkerID = 9, atkerName = "Opp", dfserName = "Me",
                random = new byte[] { 1 }, bgs = new[] { "3005" }, dotaAtkData = team, dotaDfsData = team, other = new MatchData.HeroOther[0], records = new MatchData.Record[0] } });
            _host.Server("24001", "{\"fight_data\":\"" + Convert.ToBase64String(record) + "\"}");
            _host.Frames(2);
            Assert.Contains("Opp", _host.Show("GUI_FightRecordPanel"));

            // Sharing record 6, whose win_or_lose is 1, is expected to send fightId 6 and isWin
            // true.
            _host.Tap("GUI_PVPFightRecordPanel/phalanx/item0/btnShare");
            _host.Tap("GUI_SeletcWorldOrGuildPanel/btnWorld");
            string share = _Sent("Send_msg_updateCmd");
            Assert.Contains("\"type\":2", share);
            Assert.Contains("\"fightId\":6", share);
            Assert.Contains("\"isWin\":true", share);

            // watched to its end: the record panel, a new one, shows its exit, replay and statistics; exit leaves the replay
            _host.Tap("GUI_FightRecordPanel/btnWatch");
            // Watching runs the replay. The loop waits up to 9000 frames and stops when a
            // GUI_FightRecordPanel exists again.
            for (int i = 0; i < 30 * 300 && UnityEngine.GameObject.Find("GUI_FightRecordPanel") == null; i++)
            {
                _host.Frames(1);
            }
            string end = _host.Show("GUI_FightRecordPanel");
            // Each child is matched as a whole line of Show's output, indented by two spaces.
            Assert.Contains("  btnExit\n", end);
            Assert.Contains("  btnReplay\n", end);
            Assert.Contains("  btnStatistics\n", end);
            _host.Tap("GUI_FightRecordPanel/btnExit");
            _host.Frames(5);
            // Leaving the replay must also remove DotaModule from the additional modules.
            Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(DotaModule)));
        }

        // The arena panel shows the opponents of my info (21004): one's photo asks his heroes (21010) for the info
        // panel; his challenge button checks the times (22001): out of times the alert buys more (21006), in the
        // cooldown it clears it (22004).
        [Fact]
        public void The_arena_panel_shows_opponents_to_inspect_and_buys_times_to_challenge()
        {
            PlayerManager.instance.Init();
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            // The player reply gives 500 diamonds and VIP level 1, and the hero update gives hero
            // 2001 for the formation below.
            _host.Server("13001", "{\"playerId\":7,\"playerLevel\":30,\"playerDiamond\":500,\"playerVipLevel\":1}");
            _host.Server("Update_heroCmd", "[{\"player_id\":7,\"pet_id\":2001,\"tone\":1,\"star_level\":1,\"level\":30}]");
            _host.Frames(2);
            Facade.Instance.SendNotification("SHOW_PVP_PANEL");
            Assert.NotNull(_Sent("Pvp_player_infoCmd"));
            // The info reply has 0 of 5 challenges left and one opponent, player 9, named Bob.
            _host.Server("21004", "{\"pvp_times\":0,\"pvp_max_time\":5,\"pvp_fight_players\":[{\"player_id\":9,\"nickname\":\"Bob\",\"rank\":3}]}");
            _host.Frames(2);
            Assert.Contains("Bob", _host.Show("GUI_PVPPanel/phalanx/item0"));
            // the defending team, set in the formation, lets a challenge go
            _host.Tap("GUI_PVPPanel/btnPVPFight");
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/firstPhalanx/item0");
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/btnFight");
            _host.Frames(2);

            // The photo of opponent 9 asks for his heroes. The hero reply at level 12 must appear
            // in the info panel's list.
            _host.Tap("GUI_PVPPanel/phalanx/item0/playerIcon");
            Assert.Contains("\"playerId\":9", _Sent("Pvp_PlayerPetCmd"));
            _host.Server("21010", "[{\"cfg_pet_id\":2001,\"grade\":1,\"hero_level\":12,\"star\":1}]");
            _host.Frames(1);
            Assert.Contains("12", _host.Show("GUI_PVPPlayerInfoPanel/phalanx"));

            _host.Tap("GUI_PVPPanel/phalanx/item0/challengeBtn");
            Assert.NotNull(_Sent("PVPCheckChallengeTime"));
            // This check reply has no JSON, only the third argument. With this value the alert's
            // OK sends Buy_pvp_timesCmd.
            _server.Send(ProtocolCodec.BuildReply("22001", null, 2100000));
            _Pump(() => UnityEngine.GameObject.Find("GUI_Alert") != null);
            _host.Tap("GUI_Alert/btnOK");
            Assert.NotNull(_Sent("Buy_pvp_timesCmd"));
            _host.Frames(1);
            // With this second value the alert that follows sends Clear_pvp_cd_timeCmd instead.
            _server.Send(ProtocolCodec.BuildReply("22001", null, 2100001));
            _Pump(() => UnityEngine.GameObject.Find("GUI_Alert") != null);
            _host.Tap("GUI_Alert/btnOK");
            Assert.NotNull(_Sent("Clear_pvp_cd_timeCmd"));
        }

        [Fact]
        public void Bought_times_and_the_defended_notice_update_what_the_arena_keeps()
        {
            PVPProxy proxy = Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
            // isOperate is forced false first, so the final wait can only pass once a reply sets
            // it again.
            PVPManager.instance.isOperate = false;
            // The pump waits for this reply to create pvp_player_down, since the later replies
            // update that object.
            _server.Send(ProtocolCodec.BuildReply("21004", "{\"pvp_times\":0,\"pvp_internal_time\":300,\"pvp_fight_players\":[]}"));
            _Pump(() => proxy.pvp_player_down != null);
            // This reply sets the times to 5 and the bought count, kept as buy_pvp_time, to 1.
            _server.Send(ProtocolCodec.BuildReply("21006", "{\"pvp_times\":5,\"pvp_buy_times\":1}"));
            // Clearing the cooldown must bring pvp_internal_time from 300 to 0.
            _server.Send(ProtocolCodec.BuildReply("22004", "{}"));
            _server.Send(ProtocolCodec.BuildReply("21008", "{}"));
            // The wait is on the last reply's effect, and the three earlier values are then
            // checked.
            _Pump(() => PVPManager.instance.isOperate);
            Assert.Equal(5, proxy.pvp_player_down.pvp_times);
            Assert.Equal(1, proxy.pvp_player_down.buy_pvp_time);
            Assert.Equal(0, proxy.pvp_player_down.pvp_internal_time);
            Assert.True(PVPManager.instance.isOperate);
        }
    }
}
