using System;
using System.Collections.Generic;
using Basic.Interfaces;
using Basic.Managers;
using Basic.Net.Protocol;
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
        private class Sent : IProtocolSender
        {
            public readonly List<KeyValuePair<int, object>> packets = new List<KeyValuePair<int, object>>();
            public bool existUnsendPkg { get { return false; } }
            public void Send(int code, object data) { packets.Add(new KeyValuePair<int, object>(code, data)); }
            public void ReSend() { }
            public void Clear() { }
        }

        private class Heard : Mediator
        {
            public readonly List<INotification> notes = new List<INotification>();
            public Heard() : base("GuildTestsHeard") { }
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

        public GuildTests()
        {
            ProtocolManager.instance.offlineSender = _sent;
            PlayerManager.instance.Init();
            GuildManager.instance.Init();
            _Reply("13001", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":20}");
            Facade.Instance.RegisterProxy(_proxy);
            Facade.Instance.RegisterMediator(_heard);
        }

        public void Dispose()
        {
            Facade.Instance.RemoveMediator(_heard.MediatorName);
            Facade.Instance.RemoveProxy(GuildProxy.NAME);
            GuildManager.instance.Clear();
            PlayerManager.instance.Clear();
            ProtocolManager.instance.offlineSender = null;
        }

        private static void _Reply(string code, string json, int errCode = 0)
        {
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply(code, json, errCode));
        }

        [Fact]
        public void The_guild_manager_keeps_my_guild_its_president_managers_and_members_until_I_quit()
        {
            _Reply("30000", "{\"guildId\":5,\"guildName\":\"Oak\",\"office\":3}");
            Assert.True(GuildManager.instance.isHaveGuild);
            _Reply("30013", "[{\"office\":3,\"player_id\":42,\"player_name\":\"Ann\",\"player_lv\":20},"
                + "{\"office\":1,\"player_id\":7,\"player_name\":\"Bo\",\"player_lv\":30},"
                + "{\"office\":2,\"player_id\":8,\"player_name\":\"Cy\",\"player_lv\":25}]");
            Assert.Equal(7, GuildManager.instance.ChairmanData.player_id);
            Assert.Single(GuildManager.instance.guildManagersData);
            Assert.Equal(new object[] { 7L, 8L, 42L }, GuildManager.instance.MemberData.ConvertAll(m => m[1]).ToArray());
            Assert.False(GuildManager.instance.IsChairman);

            _Reply("30008", "{\"playrId\":42,\"office\":1,\"name\":\"Ann\",\"level\":20}");
            Assert.True(GuildManager.instance.IsChairman);
            Assert.Equal(1, GuildManager.instance.oneselfData.office);

            _Reply("30007", "{}");
            Assert.False(GuildManager.instance.isHaveGuild);
            Assert.Empty(GuildManager.instance.MemberData);
        }

        [Fact]
        public void The_guild_list_comes_sorted_out_by_the_proxy_with_the_guilds_I_applied_to()
        {
            _proxy.GetAllGuildList();
            Assert.Equal(new[] { 30004, 30024 }, _sent.packets.ConvertAll(p => p.Key).ToArray());

            _Reply("30004", "[{\"guild_id\":1,\"guild_name\":\"Oak\",\"member_count\":3,\"power\":900}]");
            _Reply("30024", "[{\"guild_id\":1}]");
            Assert.Equal("Oak", _proxy.searchGuildData[0].guild_name);
            Assert.Equal(GuildNotes.SHOW_ALL_GUILD_LIST, _heard.notes[0].Name);
            Assert.Equal(new List<long> { 1 }, _heard.notes[1].Body);
        }

        [Fact]
        public void Applying_tells_success_and_asks_my_guild_again_or_tells_failure()
        {
            _proxy.JoinGuild(9);
            Assert.Equal(9, ((Guild_apply_joinUp)_sent.packets[0].Value).guild_id);
            _Reply("30002", "{}");
            _Reply("30002", "{}", 3);
            Assert.Equal(new[] { GuildNotes.JOIN_GUILD_SUCCESS, GuildNotes.JOIN_GUILD_FAILED }, _heard.notes.ConvertAll(n => n.Name).ToArray());
            Assert.Equal(30000, _sent.packets[1].Key);
        }

        [Fact]
        public void Appliers_reach_the_views_as_rows_and_the_apply_step_is_kept()
        {
            _Reply("30025", "{\"memberInfos\":[{\"player_id\":11,\"player_name\":\"Di\",\"player_lv\":9,\"player_power\":300}],\"applyStep\":1}");
            List<object[]> rows = (List<object[]>)_heard.notes[0].Body;
            Assert.Equal(new object[] { 11L, "Di", 9, 300 }, rows[0]);
            Assert.Equal(1, GuildManager.instance.applyStep);
            Assert.Equal(1, GuildManager.instance.appliersNum);
        }

        [Fact]
        public void Two_fight_teams_chosen_in_turn_swap_places()
        {
            _proxy.AddSelectTeam(2);
            Assert.Empty(_sent.packets);
            _proxy.AddSelectTeam(4);
            ChangeGuildTeamUp up = (ChangeGuildTeamUp)_sent.packets[0].Value;
            Assert.Equal(30102, _sent.packets[0].Key);
            Assert.Equal(2, up.from);
            Assert.Equal(4, up.to);
            Assert.Empty(_proxy.editorTeamList);

            _Reply("30102", "{}");
            Assert.Equal(30100, _sent.packets[1].Key);
            _Reply("30100", "{\"maxGuildEditorTeamCount\":4,\"teams\":[{\"teamID\":2,\"teamersId\":[1]},{\"teamID\":1,\"teamersId\":[]}]}");
            Assert.Equal(4, _proxy.maxEditorTeamCount);
            Assert.Equal(1, _proxy.guildTeam[0].teamID);
        }

        [Fact]
        public void The_guild_rank_and_the_fight_page_reach_the_views()
        {
            _proxy.GuildFightInfo(2);
            Assert.Equal(2, ((Guild_fight_infoUp)_sent.packets[0].Value).page);
            _Reply("30030", "{\"type\":3,\"rank\":4}");
            _Reply("21002", "{\"myInfo\":{\"guildId\":5,\"rank_index\":2},\"others\":[]}");
            Assert.Equal(4, ((Guild_fight_infoDown)_heard.notes[0].Body).rank);
            Assert.Equal(2, ((Guild_rankDown[])_heard.notes[1].Body)[0].myInfo.rank_index);
        }

        [Fact]
        public void A_refused_attack_opens_no_formation_and_a_failed_fight_unlocks_the_enemy()
        {
            _proxy.GuildFightOffenive(77, 0, new EnemyPlayerInfo { playerId = 77 });
            Assert.Equal(77, ((Guild_fight_offensiveUp)_sent.packets[0].Value).playerId);
            _Reply("30031", "{}", 5);
            Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)));
            _Reply("30035", "{}", 3);
            Assert.Equal(77, ((Guild_fight_cancel_locking)_sent.packets[1].Value).playerId);
        }
    }
}
