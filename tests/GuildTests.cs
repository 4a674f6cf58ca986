/*
 * Drives the guild feature from the outside by pushing server replies into the protocol manager
 * and watching what comes back out. Both classes swap in a recording sender before any reply, so
 * each request the code makes lands in a list. The first class works without a game host and
 * checks state and notifications straight after each reply. The second starts a game host, adds
 * the guild module, taps and types on named UI paths, and asserts on packets and on shown text.
 * Every test feeds the player reply 13001 (id 42) first and clears the shared singletons in
 * Dispose, so state from one test does not reach the next.
 */
using System;
using System.Collections.Generic;
using Basic.Interfaces;
using Basic.Managers;
using Basic.Net.Protocol;
using System.IO;
using Host;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // The rules the guild's jobs rest on: the guild manager kept by the 300xx replies, and the guild proxy's
    // requests and the notifications its replies send to the guild's views.
    public class GuildTests : IDisposable
    {
        /// <summary>
        /// Stands in as the offline sender and keeps each request in the order it was made, as code
        /// and payload, instead of sending it; tests read it by index or from the end.
        /// </summary>
        public class Sent : IProtocolSender
        {
            public readonly List<KeyValuePair<int, object>> packets = new List<KeyValuePair<int, object>>();
            /// <summary>
            /// Always false, so the protocol manager never sees packets waiting to be resent.
            /// </summary>
            public bool existUnsendPkg { get { return false; } }
            public void Send(int code, object data) { packets.Add(new KeyValuePair<int, object>(code, data)); }
            public void ReSend() { }
            public void Clear() { }
        }

        /// <summary>
        /// A mediator that keeps every guild notification it hears, in arrival order, so a test can
        /// check both the names sent and their bodies.
        /// </summary>
        private class Heard : Mediator
        {
            public readonly List<INotification> notes = new List<INotification>();
            public Heard() : base("GuildTestsHeard") { }
            /// <summary>
            /// Only these seven notification names are heard; any other guild notification never
            /// reaches notes.
            /// </summary>
            public override IList<string> ListNotificationInterests()
            {
                return new[] { GuildNotes.SHOW_ALL_GUILD_LIST, GuildNotes.APPLIED_GUILDS_DATA, GuildNotes.JOIN_GUILD_SUCCESS,
                    GuildNotes.JOIN_GUILD_FAILED, GuildNotes.APPLIED_MEMBER_DATA, GuildNotes.GUILD_RANK_DATA, GuildNotes.GUILD_FIGHT_INFO_DATA };
            }
            public override void HandleNotification(INotification notification) { notes.Add(notification); }
        }

        private readonly Sent _sent = new Sent();
        private readonly Heard _heard = new Heard();
        private readonly GuildProxy _proxy = new GuildProxy();

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every fact. The
        /// sender goes in first so that requests sent while replies are handled are recorded. The
        /// player reply comes before the proxy and mediator are registered, so it reaches no guild
        /// view and only sets my id, 42, which the chairman checks compare against.
        /// </summary>
        public GuildTests()
        {
            ProtocolManager.instance.offlineSender = _sent;
            PlayerManager.instance.Init();
            GuildManager.instance.Init();
            Reply("13001", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":20}");
            Facade.Instance.RegisterProxy(_proxy);
            Facade.Instance.RegisterMediator(_heard);
        }

        /// <summary>
        /// Undoes the constructor on the shared singletons, so the next test starts with no proxy,
        /// no mediator, no guild and no player.
        /// </summary>
        public void Dispose()
        {
            Facade.Instance.RemoveMediator(_heard.MediatorName);
            Facade.Instance.RemoveProxy(GuildProxy.NAME);
            GuildManager.instance.Clear();
            PlayerManager.instance.Clear();
            ProtocolManager.instance.offlineSender = null;
        }

        /// <summary>
        /// The code may be a number or a command name, as "Update_heroCmd" below. An errCode other
        /// than 0 marks the reply as failed. The tests assert right after calling this, so they
        /// rely on the handlers having run by the time Receive returns.
        /// </summary>
        public static void Reply(string code, string json, int errCode = 0)
        {
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply(code, json, errCode));
        }

        [Fact]
        public void The_guild_manager_keeps_my_guild_its_president_managers_and_members_until_I_quit()
        {
            // Office 3 is an ordinary member here; having a guild id is enough for isHaveGuild.
            Reply("30000", "{\"guildId\":5,\"guildName\":\"Oak\",\"office\":3}");
            Assert.True(GuildManager.instance.isHaveGuild);
            // Player 7 holds office 1 and becomes the chairman. Player 8 holds office 2 and is the
            // only manager. Rows come in as 42, 7, 8 and are expected back as 7, 8, 42, with ids
            // held as longs.
            Reply("30013", "[{\"office\":3,\"player_id\":42,\"player_name\":\"Ann\",\"player_lv\":20},"
                + "{\"office\":1,\"player_id\":7,\"player_name\":\"Bo\",\"player_lv\":30},"
                + "{\"office\":2,\"player_id\":8,\"player_name\":\"Cy\",\"player_lv\":25}]");
            Assert.Equal(7, GuildManager.instance.ChairmanData.player_id);
            Assert.Single(GuildManager.instance.guildManagersData);
            Assert.Equal(new object[] { 7L, 8L, 42L }, GuildManager.instance.MemberData.ConvertAll(m => m[1]).ToArray());
            Assert.False(GuildManager.instance.IsChairman);

            Reply("30008", "{\"playrId\":42,\"office\":1,\"name\":\"Ann\",\"level\":20}");
            Assert.True(GuildManager.instance.IsChairman);
            Assert.Equal(1, GuildManager.instance.oneselfData.office);

            // Quitting clears both the guild flag and the member rows.
            Reply("30007", "{}");
            Assert.False(GuildManager.instance.isHaveGuild);
            Assert.Empty(GuildManager.instance.MemberData);
        }

        [Fact]
        public void Applying_tells_success_and_asks_my_guild_again_or_tells_failure()
        {
            // Packet 0 is this apply request, so the re-ask checked below is packet 1.
            _proxy.JoinGuild(9);
            Assert.Equal(9, ((Guild_apply_joinUp)_sent.packets[0].Value).guild_id);
            // The same code answers twice: first with success, then with errCode 3. Each answer
            // yields one notification, and only the success sends a new 30000.
            Reply("30002", "{}");
            Reply("30002", "{}", 3);
            Assert.Equal(new[] { GuildNotes.JOIN_GUILD_SUCCESS, GuildNotes.JOIN_GUILD_FAILED }, _heard.notes.ConvertAll(n => n.Name).ToArray());
            Assert.Equal(30000, _sent.packets[1].Key);
        }

        [Fact]
        public void Appliers_reach_the_views_as_rows_and_the_apply_step_is_kept()
        {
            // Each applier becomes an object row of id (long), name, level and power, in that
            // order. Both applyStep and the count of appliers (one here) are kept on the manager.
            Reply("30025", "{\"memberInfos\":[{\"player_id\":11,\"player_name\":\"Di\",\"player_lv\":9,\"player_power\":300}],\"applyStep\":1}");
            List<object[]> rows = (List<object[]>)_heard.notes[0].Body;
            Assert.Equal(new object[] { 11L, "Di", 9, 300 }, rows[0]);
            Assert.Equal(1, GuildManager.instance.applyStep);
            Assert.Equal(1, GuildManager.instance.appliersNum);
        }

        [Fact]
        public void Two_fight_teams_chosen_in_turn_swap_places()
        {
            // Choosing a first team only remembers it. The second choice sends 30102 from 2 to 4
            // and empties the selection, so a third choice would start a new pair.
            _proxy.AddSelectTeam(2);
            Assert.Empty(_sent.packets);
            _proxy.AddSelectTeam(4);
            ChangeGuildTeamUp up = (ChangeGuildTeamUp)_sent.packets[0].Value;
            Assert.Equal(30102, _sent.packets[0].Key);
            Assert.Equal(2, up.from);
            Assert.Equal(4, up.to);
            Assert.Empty(_proxy.editorTeamList);

            // A confirmed swap re-asks the team list with 30100. The reply lists team 2 before
            // team 1, yet guildTeam[0] is expected to be team 1, so the list is reordered on
            // arrival.
            Reply("30102", "{}");
            Assert.Equal(30100, _sent.packets[1].Key);
            Reply("30100", "{\"maxGuildEditorTeamCount\":4,\"teams\":[{\"teamID\":2,\"teamersId\":[1]},{\"teamID\":1,\"teamersId\":[]}]}");
            Assert.Equal(4, _proxy.maxEditorTeamCount);
            Assert.Equal(1, _proxy.guildTeam[0].teamID);
        }

        [Fact]
        public void A_refused_attack_opens_no_formation_and_a_failed_fight_unlocks_the_enemy()
        {
            // Enemy 77 is locked by the offensive request. A refused 30031 (errCode 5) must not
            // open the formation module, and a failed 30035 (errCode 3) sends a cancel-locking
            // packet for the same player as packet 1.
            _proxy.GuildFightOffenive(77, 0, new EnemyPlayerInfo { playerId = 77 });
            Assert.Equal(77, ((Guild_fight_offensiveUp)_sent.packets[0].Value).playerId);
            Reply("30031", "{}", 5);
            Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)));
            Reply("30035", "{}", 3);
            Assert.Equal(77, ((Guild_fight_cancel_locking)_sent.packets[1].Value).playerId);
        }
    }

    // Each guild job from the module the game adds (HollUI's guild button), through its panels to the packets sent.
    public class GuildJobTests : IDisposable
    {
        /// <summary>
        /// Every fact adds and removes this module type, so Dispose removes it even when a test
        /// never opened it.
        /// </summary>
        private static readonly Type _module = typeof(GuildModule);
        private readonly GuildTests.Sent _sent = new GuildTests.Sent();
        private readonly GameHost _host;

        /// <summary>
        /// The host runs two frames before the text table for the configured language is loaded and
        /// the singletons are set up. Each guild reply below relies on this order.
        /// </summary>
        public GuildJobTests()
        {
            _host = new GameHost(TextWriter.Null);
            _host.Start();
            _host.Frames(2);
            OTManager.instance.AddOT(Resourcer.Get<UnityEngine.TextAsset>("OT_" + GameConfig.LANGUAGE).text);
            ProtocolManager.instance.offlineSender = _sent;
            PlayerManager.instance.Init();
            GuildManager.instance.Init();
            GuildTests.Reply("13001", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":20}");
        }

        /// <summary>
        /// The module is removed before the managers are cleared and the host is disposed last, so
        /// the panels go away while the state they show still exists.
        /// </summary>
        public void Dispose()
        {
            ModuleManager.instance.RemoveAdditionalModule(_module);
            GuildManager.instance.Clear();
            PlayerManager.instance.Clear();
            ProtocolManager.instance.offlineSender = null;
            _host.Dispose();
        }

        /// <summary>
        /// Code of the newest packet; it throws if nothing has been sent yet.
        /// </summary>
        private int _Last() { return _sent.packets[_sent.packets.Count - 1].Key; }

        /// <summary>
        /// Payload of the newest packet with this code, cast to T. Older packets with the same code
        /// are skipped.
        /// </summary>
        private T _Up<T>(int code) { return (T)_sent.packets.FindLast(p => p.Key == code).Value; }

        /// <summary>
        /// The guild reply with office 1 comes before the module is added, so the module opens on
        /// my guild as its president. Three frames let the main view load before the guild info
        /// reply fills in power 700 and rank 3.
        /// </summary>
        private void _OpenMyGuild()
        {
            GuildTests.Reply("30000", "{\"guildId\":5,\"guildName\":\"Oaks\",\"office\":1,\"atkTimes\":2}");
            ModuleManager.instance.AddAdditionalModule(_module);
            _host.Frames(3);
            GuildTests.Reply("30010", "{\"guild_id\":5,\"guild_name\":\"Oaks\",\"member_count\":2,\"power\":700,\"rank\":3}");
        }

        [Fact]
        public void Without_a_guild_the_list_shows_and_I_apply_or_found_one_with_the_diamonds_it_costs()
        {
            ModuleManager.instance.AddAdditionalModule(_module);
            _host.Frames(3);
            GuildTests.Reply("30004", "[{\"guild_id\":1,\"guild_name\":\"Elm\",\"member_count\":3,\"power\":900}]");
            GuildTests.Reply("30024", "[]");
            _host.Tap("GUI_GuildEnterPanel/content/template0/btn");
            Assert.Equal(1, ((Guild_apply_joinUp)_sent.packets.Find(p => p.Key == 30002).Value).guild_id);
            // A failed apply (errCode 5) leaves the row's button as it was. The later successful
            // apply switches its label.
            GuildTests.Reply("30002", null, 5);
            Assert.Contains("btnLabel \"申请\"", _host.Show("GUI_GuildEnterPanel/content/template0"));
            _host.Tap("GUI_GuildEnterPanel/content/template0/btn");
            GuildTests.Reply("30002", "{}");
            Assert.Contains("btnLabel \"取消申请\"", _host.Show("GUI_GuildEnterPanel/content/template0"));

            // Tapping create without enough diamonds sends no 30001 and raises an alert instead.
            // After the diamond update to 100, the same tap sends the typed name.
            _host.Tap("GUI_GuildEnterPanel/createGuildBtn");
            _host.Frames(2);
            _host.Type("GUI_GuildCreatePanel/input", "Oaks");
            _host.Tap("GUI_GuildCreatePanel/createGuildBtn");
            Assert.DoesNotContain(30001, _sent.packets.ConvertAll(p => p.Key));
            _host.Tap("GUI_Alert/btnCancel");
            GuildTests.Reply("13018", "{\"name\":\"playerDiamond\",\"value\":100}");
            _host.Tap("GUI_GuildCreatePanel/createGuildBtn");
            Assert.Equal("Oaks", ((Guild_createUp)_sent.packets.Find(p => p.Key == 30001).Value).guild_name);
            // Once the guild exists and 30000 reports it, the member list 30013 is requested after
            // the views load.
            GuildTests.Reply("30001", "{\"guild_id\":5}");
            GuildTests.Reply("30000", "{\"guildId\":5,\"guildName\":\"Oaks\",\"office\":1}");
            _host.Frames(3);
            Assert.Contains(30013, _sent.packets.ConvertAll(p => p.Key));
        }

        [Fact]
        public void My_guild_shows_its_members_the_card_removes_one_appliers_are_taken_in_and_being_removed_closes_it()
        {
            _OpenMyGuild();
            // template1 is the second member row, Bo. The power label still shows 700 from the
            // guild info reply in _OpenMyGuild.
            GuildTests.Reply("30013", "[{\"office\":1,\"player_id\":42,\"player_name\":\"Ann\",\"player_lv\":20},{\"office\":3,\"player_id\":9,\"player_name\":\"Bo\",\"player_lv\":10}]");
            Assert.Contains("guildPowerLabel \"700\"", _host.Show("GUI_GuildMainView"));
            Assert.Contains("playerName \"Bo\"", _host.Show("GUI_GuildMainView/members/template1"));
            // The details button opens the member card, but its content comes from the 30027
            // reply. removeBtn then sends a delete request for that card's id, 9.
            _host.Tap("GUI_GuildMainView/members/template1/detailsBtn");
            GuildTests.Reply("30027", "{\"id\":9,\"nickname\":\"Bo\",\"level\":10,\"office\":3,\"teams\":[]}");
            _host.Frames(2);
            _host.Tap("GUI_GuildMemberInfo/removeBtn");
            Assert.Equal(9, ((Delete_guild_memberUp)_sent.packets[_sent.packets.Count - 1].Value).player_id);

            _host.Tap("GUI_GuildMainView/guildManagerBtn");
            _host.Frames(2);
            // Appliers are shown on the member list panel. Agreeing sends 30015. Refusing sends
            // the applier's id as the first element of an id array.
            GuildTests.Reply("30025", "{\"memberInfos\":[{\"player_id\":11,\"player_name\":\"Di\",\"player_lv\":9}],\"applyStep\":1}");
            _host.Tap("GUI_GuildMemberListPanel/content/template0/determineBtn");
            Assert.Equal(30015, _Last());
            _host.Tap("GUI_GuildMemberListPanel/content/template0/refuseBtn");
            Assert.Equal(11, ((Refusal_guild_memberUp)_sent.packets[_sent.packets.Count - 1].Value).player_id[0]);
            _host.Tap("GUI_GuildMemberListPanel/applyModeBtn");
            Assert.Equal(30043, _Last());
            // The mode reply carries the enum's byte value, which the panel shows as its
            // auto-agree label.
            GuildTests.Reply("30044", "{\"autoAgree\":" + (byte)GuildAgreeMode.Auto + "}");
            Assert.Contains("autoAgreeBtnLabel \"自动同意\"", _host.Show("GUI_GuildMemberListPanel"));
            GuildTests.Reply("30038", "{}");
            Assert.False(ModuleManager.instance.ExistAdditionalModule(_module));
        }

        [Fact]
        public void The_fight_shows_the_enemies_the_statistics_their_videos_and_the_fight_teams()
        {
            _OpenMyGuild();
            _host.Tap("GUI_GuildMainView/guildFightBtn");
            _host.Frames(2);
            // Enemies come grouped by type, and the group with type 3, matching the reply's own
            // type, fills Panel_1.
            GuildTests.Reply("30030", "{\"type\":3,\"rank\":4,\"enemyPlayerInfo\":[{\"type\":3,\"enemyPlayerInfo\":[{\"playerId\":77,\"nickname\":\"Foe\",\"power\":900,\"canFight\":2,\"teams\":[]}]}]}");
            _host.Frames(2);
            Assert.Contains("playerName \"Foe\"", _host.Show("GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_1"));
            _host.Tap("GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_1/offeniveBtn");
            Assert.Equal(30031, _Last());
            _host.Tap("GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_1/goPanel");
            Assert.Contains("\"Foe\"", _host.Show("GUI_GuildEnemyMemberInfo"));

            _host.Tap("GUI_GuildFightPanel/fightStatisticsBtn");
            _host.Frames(2);
            // One statistics row with video_time_stamp 99. Its watch button sends that stamp back
            // as the video request's videoTimeStamp.
            GuildTests.Reply("30034", "[{\"offensiveName\":\"Ann\",\"defendName\":\"Foe\",\"result\":1,\"plunderRes\":30,\"video_time_stamp\":99}]");
            _host.Frames(1);
            _host.Tap("GUI_GuildFightStatisticPanel/list/item0/watchBtn");
            Assert.Equal(99, ((GuildFightVideoUp)_sent.packets[_sent.packets.Count - 1].Value).videoTimeStamp);

            _host.Tap("GUI_GuildFightPanel/goEditorFightTeam");
            _host.Frames(2);
            // Tapping btnSwap and then two teams' change buttons goes through the same pairing as
            // AddSelectTeam and sends 30102.
            GuildTests.Reply("30100", "{\"maxGuildEditorTeamCount\":2,\"teams\":[{\"teamID\":1,\"teamersId\":[]},{\"teamID\":2,\"teamersId\":[]}]}");
            _host.Tap("GUI_GuildTeamEditorPanel/btnSwap");
            _host.Tap("GUI_GuildTeamEditorPanel/teams/team0/btnChange");
            _host.Tap("GUI_GuildTeamEditorPanel/teams/team1/btnChange");
            Assert.Equal(30102, _Last());
        }

        // The attack formation (type 6) shows the enemy team's dead marker each time it draws the team (twice per opening).
        [Fact]
        public void The_attack_formation_marks_the_enemy_team_s_dead_heroes_each_time_it_opens()
        {
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            _OpenMyGuild();
            GuildProxy proxy = (GuildProxy)Facade.Instance.RetrieveProxy(GuildProxy.NAME);
            EnemyPlayerInfo foe = new EnemyPlayerInfo { playerId = 77, teams = new[] { new PlayerTeams { teamId = 1, heros = new[] {
                new PlayerHero { cfg_id = 2001, hp = 0 }, new PlayerHero { cfg_id = 2002, hp = 50 } } } } };
            // Each pass opens the attack formation through a successful 30031, checks the markers
            // and removes the module. The second pass shows that a reopening still marks hero 2001
            // (hp 0) as dead and hero 2002 (hp 50) as alive.
            for (int i = 0; i < 2; i++)
            {
                proxy.GuildFightOffenive(77, 0, foe);
                GuildTests.Reply("30031", "{}");
                _host.Frames(10);
                UnityEngine.Transform enemies = UnityEngine.GameObject.Find("GUI_GuildAttackFormationPanel").transform.Find("enemyPhalanx");
                Assert.True(enemies.Find("hero0/txtdead").gameObject.activeSelf);
                Assert.False(enemies.Find("hero1/txtdead").gameObject.activeSelf);
                ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
                _host.Frames(2);
            }
        }

        [Fact]
        public void The_rank_panel_shows_the_four_guild_ranks()
        {
            _OpenMyGuild();
            _host.Tap("GUI_GuildMainView/guildRankBtn");
            // The robbed-resources rank gives robbedRes 40, which is later expected as txtHurt
            // "40".
            GuildTests.Reply("21012", "{\"myInfo\":{\"guildId\":5,\"rankIndex\":2,\"guildName\":\"Oaks\",\"robbedRes\":40},\"others\":[{\"guildId\":5,\"rankIndex\":2,\"guildName\":\"Oaks\",\"robbedRes\":40}]}");
            _host.Tap("GUI_AllRankPanel/btn2GuildMonthScoreRank");
            GuildTests.Reply("21002", "{\"isRead\":1,\"myInfo\":{\"guildId\":5,\"rank_index\":1,\"guild_name\":\"Oaks\"},\"others\":[{\"guildId\":5,\"rank_index\":1,\"guild_name\":\"Oaks\"}]}");
            _host.Tap("GUI_AllRankPanel/btn3PersionalRank");
            // Worked number for the bar: my snatch_res 20 divided by the rank-1 player's 80 gives
            // 0.25.
            GuildTests.Reply("21003", "{\"myInfo\":{\"player_id\":42,\"rank_index\":3,\"nickname\":\"Ann\",\"snatch_res\":20},\"others\":[{\"player_id\":42,\"rank_index\":3,\"nickname\":\"Ann\",\"snatch_res\":20},{\"player_id\":9,\"rank_index\":1,\"snatch_res\":80}]}");
            // my bar is my robbed resources against the first's of this reply
            Assert.Equal(0.25f, UnityEngine.GameObject.Find("GUI_AllRankPanel/con3PersonalRank/mySlider").GetComponent<UISlider>().value);
            // The activity tab reads the extra "others" field of 77 from the row and shows it in
            // txtActivity. The asserts below check text from several tabs at once in one Show of
            // the panel.
            _host.Tap("GUI_AllRankPanel/btn5ActiveRank");
            GuildTests.Reply("21013", "{\"myInfo\":{\"guildId\":5,\"rank_index\":4,\"guild_name\":\"Oaks\"},\"others\":[{\"guildId\":5,\"rank_index\":4,\"guild_name\":\"Oaks\",\"others\":77}]}");
            string shown = _host.Show("GUI_AllRankPanel");
            Assert.Contains("txtHurt \"40\"", shown);
            Assert.Contains("imgSpBest [gh02]", shown);
            Assert.Contains("txtName \"Ann\"", shown);
            Assert.Contains("txtActivity \"活跃度：77\"", shown);
        }

        [Fact]
        public void The_search_filters_the_list_and_a_second_tap_cancels_the_application()
        {
            ModuleManager.instance.AddAdditionalModule(_module);
            _host.Frames(3);
            // Guild 2 is in the applied list, so its row starts in the cancel state. Searching
            // "As" leaves only Ash, so template0 is guild 2 and its tap sends the cancel request
            // 30003.
            GuildTests.Reply("30004", "[{\"guild_id\":1,\"guild_name\":\"Elm\",\"power\":900},{\"guild_id\":2,\"guild_name\":\"Ash\",\"power\":800}]");
            GuildTests.Reply("30024", "[{\"guild_id\":2}]");
            _host.Type("GUI_GuildEnterPanel/inputSearch", "As");
            _host.Tap("GUI_GuildEnterPanel/searchBtn");
            _host.Frames(1);
            Assert.DoesNotContain("Elm", _host.Show("GUI_GuildEnterPanel/content"));
            _host.Tap("GUI_GuildEnterPanel/content/template0/btn");
            Assert.Equal(2, _Up<Guild_cancel_joinUp>(30003).guild_id);
            GuildTests.Reply("30003", "{}");
            Assert.DoesNotContain("取消申请", _host.Show("GUI_GuildEnterPanel/content"));
        }

        [Fact]
        public void The_president_names_a_manager_unnames_him_and_hands_over_the_lead_from_the_card()
        {
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            _OpenMyGuild();
            // Cy's card is filled first with one hero, so each later card for Bo, which has no
            // team, must hide that hero again.
            GuildTests.Reply("30027", "{\"id\":8,\"nickname\":\"Cy\",\"office\":3,\"teams\":[{\"teamId\":1,\"heros\":[{\"petId\":2001,\"level\":12,\"star\":3}]}]}");
            _host.Frames(2);
            // Each entry is Bo's office, then the button to tap. Office 3 with manageBtn names him
            // manager (30016), office 2 with manageBtn unnames him (30017), and office 3 with
            // assignmentBtn hands over the lead (30008).
            foreach (string button in new[] { "3/manageBtn", "2/manageBtn", "3/assignmentBtn" })
            {
                GuildTests.Reply("30027", "{\"id\":9,\"nickname\":\"Bo\",\"office\":" + button.Split('/')[0] + ",\"teams\":[]}");
                _host.Frames(2);
                // Bo has no team: Cy's hero shows no more
                Assert.False(UnityEngine.GameObject.Find("GUI_GuildMemberInfo/team1/hero0").GetComponent<GuildFightHeroItem>().pngHeroIcon.gameObject.activeInHierarchy);
                _host.Tap("GUI_GuildMemberInfo/" + button.Split('/')[1]);
                _host.Frames(2);
            }
            // Only these three codes are kept, so the assert checks their order and not the card
            // requests sent in between.
            Assert.Equal(new[] { 30016, 30017, 30008 }, _sent.packets.ConvertAll(p => p.Key).FindAll(k => k == 30016 || k == 30017 || k == 30008).ToArray());
            Assert.Equal(9, _Up<Trans_guild_ownerUp>(30008).player_id);
        }

        [Fact]
        public void A_changed_notice_is_published_once_the_alert_agrees_and_the_guild_is_asked_again()
        {
            _OpenMyGuild();
            // 190 characters is one more than the 189 in the expected notify text. The too-long
            // submit raises a notify, and no alert or request is expected for it.
            _host.Type("GUI_GuildMainView/editor", new string('x', 190));
            _host.Submit("GUI_GuildMainView/editor");
            Assert.Contains("公告不能超过189个字", _host.Show("GUI_Notify"));
            _host.Type("GUI_GuildMainView/editor", "Meet at nine");
            _host.Submit("GUI_GuildMainView/editor");
            Assert.Contains("是否保存公会公告？", _host.Show("GUI_Alert"));
            // The notice is sent only after the alert's OK. A successful 30012 re-asks the guild
            // info with 30010.
            _host.Tap("GUI_Alert/btnOK");
            Assert.Equal("Meet at nine", _Up<Publish_guild_noticeUp>(30012).notice);
            GuildTests.Reply("30012", "{}");
            Assert.Equal(30010, _Last());
        }

        [Fact]
        public void Quitting_from_the_player_panel_asks_first_and_leaves_the_guild()
        {
            TPLManager.instance.InitWhenSimulator();
            // This reply replaces the constructor's player data with level 1, and the guild reply
            // makes me a plain member (office 3) before the player panel opens.
            GuildTests.Reply("13001", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":1}");
            GuildTests.Reply("30000", "{\"guildId\":5,\"guildName\":\"Oaks\",\"office\":3}");
            ModuleManager.instance.AddAdditionalModule(typeof(PlayerModule));
            Facade.Instance.SendNotification("SHOW_PLAYER_PANEL");
            _host.Frames(2);
            _host.Tap("GUI_PlayerPanel/btnExitGuild");
            Assert.Contains("确定要退出公会吗？", _host.Show("GUI_Alert"));
            // Quitting goes through the alert first; the 30007 reply then clears the guild as in
            // the manager test.
            _host.Tap("GUI_Alert/btnOK");
            Assert.Equal(30007, _Last());
            GuildTests.Reply("30007", "{}");
            Assert.False(GuildManager.instance.isHaveGuild);
        }

        [Fact]
        public void The_guild_shop_button_opens_the_shop_on_the_guild_store()
        {
            // The shop module is added before the guild opens; the shop button asks for store type
            // 6 with 15513.
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            _OpenMyGuild();
            _host.Tap("GUI_GuildMainView/guildShopBtn");
            _host.Frames(2);
            Assert.Equal(6, _Up<RequestShopCommodityList>(15513).shopType);
        }

        [Fact]
        public void The_main_view_shows_the_fight_time_both_guilds_resources_and_a_new_power()
        {
            _OpenMyGuild();
            // Opening the main view asks for both the fight time (30039) and the enemy guild
            // summary (30041).
            Assert.Contains(30039, _sent.packets.ConvertAll(p => p.Key));
            Assert.Contains(30041, _sent.packets.ConvertAll(p => p.Key));
            // rewardsIndex 2 is expected inside the fight-time label. 30041 fills the opponent's
            // resources 50 and my rank 4. 30037 replaces the power 700 with 900.
            GuildTests.Reply("30039", "{\"RemainStart\":65,\"rewardsIndex\":2}");
            GuildTests.Reply("30041", "{\"type\":3,\"oppGuildName\":\"Elm\",\"resources\":50,\"rank\":4}");
            GuildTests.Reply("30037", "{\"power\":900}");
            string shown = _host.Show("GUI_GuildMainView");
            Assert.Contains("preGuildFightLabel \"距第2场公会战开始：\"", shown);
            Assert.Contains("textOppGuildResources \"50\"", shown);
            Assert.Contains("myRankLabel \"4\"", shown);
            Assert.Contains("guildPowerLabel \"900\"", shown);
        }

        [Fact]
        public void The_fight_panel_shows_the_enemy_guild_and_opens_the_robbed_resources_rank_and_the_rules()
        {
            _OpenMyGuild();
            _host.Tap("GUI_GuildMainView/guildFightBtn");
            _host.Frames(2);
            // The enemy guild info counts and sums over all groups. Cy holds office 1 and is shown
            // as owner, the member count is 1 + 2 = 3, and the power is 500 + 300 + 200 = 1000.
            GuildTests.Reply("30030", "{\"type\":3,\"enemyPlayerInfo\":[{\"type\":1,\"enemyPlayerInfo\":[{\"nickname\":\"Cy\",\"office\":1,\"power\":500}]},"
                + "{\"type\":3,\"enemyPlayerInfo\":[{\"nickname\":\"Di\",\"office\":3,\"power\":300},{\"nickname\":\"Ed\",\"office\":3,\"power\":200}]}]}");
            _host.Tap("GUI_GuildFightPanel/enemyGuildInfoBtn");
            string info = _host.Show("GUI_EnemyGuildInfo");
            Assert.Contains("guildOwnerNameLabel \"Cy\"", info);
            Assert.Contains("guildMemberNumLabel \"3\"", info);
            Assert.Contains("guildPowerLabel \"1000\"", info);
            // The rank button asks the personal robbed-resources rank 21003. The rule panel must
            // be gone from the scene two frames after its close button.
            _host.Tap("GUI_GuildFightPanel/rankBtn");
            Assert.Equal(21003, _Last());
            _host.Tap("GUI_GuildFightPanel/ruleBtn");
            _host.Tap("GUI_GuildFightRule/btnClose");
            _host.Frames(2);
            Assert.Null(UnityEngine.GameObject.Find("GUI_GuildFightRule"));
        }

        [Fact]
        public void The_rank_panel_s_arena_tab_asks_and_shows_my_arena_rank()
        {
            // The PVP module must be added for the arena tab to ask 21004.
            ModuleManager.instance.AddAdditionalModule(typeof(PVPModule));
            _OpenMyGuild();
            _host.Tap("GUI_GuildMainView/guildRankBtn");
            _host.Tap("GUI_AllRankPanel/btn1PVPRank");
            Assert.Equal(21004, _Last());
            // Yesterday's change is last_rank minus pvp_rank: 5 - 2 = 3.
            GuildTests.Reply("21004", "{\"pvp_rank\":2,\"last_rank\":5,\"pvp_fight_players\":[]}");
            string shown = _host.Show("GUI_AllRankPanel/con1PVP");
            Assert.Contains("imgMySpBest [gh03]", shown);
            Assert.Contains("txtYesterday \"3\"", shown);
        }

        /// <summary>
        /// Loads the templates and gives player 42 heroes 2001 and 2002 through the hero update
        /// reply, named by its command, before the guild opens, so formation panels have heroes to
        /// place.
        /// </summary>
        private void _FormationWithHeroes()
        {
            TPLManager.instance.InitWhenSimulator();
            HeroManager.instance.Init();
            GuildTests.Reply("Update_heroCmd", "[{\"player_id\":42,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":5},{\"player_id\":42,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":4}]");
            _OpenMyGuild();
        }

        [Fact]
        public void The_fight_teams_made_in_the_formation_are_sent_as_30101()
        {
            _FormationWithHeroes();
            _host.Tap("GUI_GuildMainView/guildFightBtn");
            _host.Tap("GUI_GuildFightPanel/goEditorFightTeam");
            _host.Frames(2);
            // An empty team list with room for two teams. The save below sends an array of teams
            // as 30101, and team 1 is looked up in it.
            GuildTests.Reply("30100", "{\"maxGuildEditorTeamCount\":2,\"teams\":[]}");
            _host.Tap("GUI_GuildTeamEditorPanel/btnEditor");
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/firstPhalanx/item0");
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/thirdPhalanx/item0");  // 2002 stands at the back (queue 30001)
            _host.Frames(10);
            _host.Tap("GUI_FormationPanel/btnGuildTeamSave");
            EditorGuildTeamUp team = Array.Find(_Up<EditorGuildTeamUp[]>(30101), t => t.teamID == 1);
            Assert.Equal(new[] { 2001, 2002 }, team.teamersId);
        }

        [Fact]
        public void The_attack_formation_s_fight_button_sends_the_rounds_against_the_locked_enemy()
        {
            _FormationWithHeroes();
            GuildProxy proxy = (GuildProxy)Facade.Instance.RetrieveProxy(GuildProxy.NAME);
            // The enemy has one living hero, 2002. Tapping item0 places my hero 2001, and the
            // fight button sends it as round 0 against the locked player 77.
            proxy.GuildFightOffenive(77, 0, new EnemyPlayerInfo { playerId = 77, teams = new[] { new PlayerTeams { teamId = 1, heros = new[] { new PlayerHero { cfg_id = 2002, hp = 50 } } } } });
            GuildTests.Reply("30031", "{}");
            _host.Frames(10);
            _host.Tap("GUI_GuildAttackFormationPanel/firstPhalanx/item0");
            _host.Frames(10);
            _host.Tap("GUI_GuildAttackFormationPanel/btnFight");
            Guild_FightUp up = _Up<Guild_FightUp>(30035);
            Assert.Equal(77, up.playerId);
            Assert.Equal(new[] { 2001 }, up.rounds[0].heroIds);
        }

        [Fact]
        public void The_chat_asks_the_guild_fight_s_status_and_shows_when_it_starts()
        {
            GuildTests.Reply("30000", "{\"guildId\":5,\"guildName\":\"Oaks\",\"office\":3}");
            // Opening the chat panel while in a guild asks the fight status with 30042.
            ModuleManager.instance.AddAdditionalModule(typeof(com.BelleNix.Chat.ChatMoudule));
            Facade.Instance.SendNotification(com.BelleNix.Chat.ChatNotes.SHOW_CHAT_PANEL);
            _host.Frames(2);
            Assert.Contains(30042, _sent.packets.ConvertAll(p => p.Key));
            // startRemain 65 is shown as 00:01:05, that is, 1 minute and 5 seconds.
            GuildTests.Reply("30042", "{\"type\":1,\"startRemain\":65}");
            Assert.Contains("公会战开始：00:01:05\"", _host.Show("GUI_ChatPanel"));
        }

        [Fact]
        public void A_month_score_rank_not_yet_read_congratulates_the_top_three_and_hints_the_others()
        {
            _OpenMyGuild();
            _host.Tap("GUI_GuildMainView/guildRankBtn");
            _host.Tap("GUI_AllRankPanel/btn2GuildMonthScoreRank");
            // Without isRead, rank 2 opens the top-three tips panel. The second reply, with rank
            // 5, gives a hint that carries the 5.
            GuildTests.Reply("21002", "{\"myInfo\":{\"guildId\":5,\"rank_index\":2},\"others\":[]}");
            Assert.Contains("txtRank \"第二名\"", _host.Show("GUI_GuildContributeRankTop3TipsPanel"));
            GuildTests.Reply("21002", "{\"myInfo\":{\"guildId\":5,\"rank_index\":5},\"others\":[]}");
            Assert.Contains("上升了5名", _host.Show("GUI_Hint"));
        }
    }
}
