/*
 * Drives the expedition feature end to end through its protocol replies and panels. The first test
 * feeds two replies straight into ProtocolManager and then reads what the proxy and HeroManager
 * kept. The other two go through _OpenPanel. It boots a GameHost, makes a player with heroes 2001
 * and 2002, opens the panel and answers its 26000 request with test data. Each test then taps
 * buttons, checks the requests sent and replies as the server would.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Basic.Managers;
using Basic.Net.Protocol;
using Host;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // The expedition as the loading panel starts it (ExpeditionModule): what its proxy keeps of the server's data,
    // and a level's enemy team fought to its settlement.
    public class ExpeditionTests
    {
        /// <summary>
        /// The module is added before any reply arrives, and the finally block removes it even when
        /// an assertion fails, so later tests do not find it registered.
        /// </summary>
        [Fact]
        public void The_expedition_data_keeps_the_used_heroes_and_drops_the_dead_from_the_team()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
            try
            {
                // Puts both heroes into the saved expedition team, so the assertion at the end can
                // show that one of them was removed.
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs((byte)DotaType.Expedition, new List<int> { 2001, 2002 }, 0);
                // Hero 2001 comes back with heroHp 0 and hero 2002 with heroHp 50. That difference
                // is what decides which hero stays in the team.
                ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("26000",
                    "{\"currentLevel\":3,\"usedHeroList\":[{\"heroTplId\":2001,\"heroHp\":0,\"maxHp\":900},{\"heroTplId\":2002,\"heroHp\":50,\"heroMp\":10,\"maxHp\":800}],\"levelRewardMoney\":[]}"));
                // The second reply comes after the 26000 data. The asserted currentLevel 4 and
                // getRewardCount 1 show it updates the kept data rather than being ignored.
                ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("26001", "{\"currentLevel\":4,\"getRewardCount\":1}"));

                ExpeditionProxy proxy = Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
                Assert.Equal(4, proxy.getExpeditionDataDown.currentLevel);
                Assert.Equal(1, proxy.getExpeditionDataDown.getRewardCount);
                // The maxHp of 800 comes from the 26000 reply's entry for 2002, so usedHeroData is
                // keyed by heroTplId.
                Assert.Equal(800, HeroManager.instance.usedHeroData[2002].maxHp);
                // Of the saved team {2001, 2002}, only 2002 remains, because 2001 arrived with
                // heroHp 0.
                Assert.Equal(new List<int> { 2002 }, HeroManager.instance.GetTeamIDsFromPlayerPrefs((byte)DotaType.Expedition, 0));
            }
            finally
            {
                ModuleManager.instance.RemoveAdditionalModule(typeof(ExpeditionModule));
            }
        }

        // The expedition panel as the town opens it asks the data (26000) that it shows; then the test runs on it.
        private static void _OpenPanel(string data, Action<GameHost> test)
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(2);
                host.WaitForLoginConnection();
                // serverNo 1 is what the later difficulty and reset requests carry, as the
                // trailing 1 in their asserted text.
                AccountManager.instance.gameServer = new NetProtocol.ServerList { serverNo = 1 };
                TPLManager.instance.InitWhenSimulator();
                PlayerManager.instance.Init();
                HeroManager.instance.Init();
                ItemManager.instance.Init();
                try
                {
                    host.Server("13001", "{\"playerId\":7,\"playerLevel\":30}");
                    host.Server("Update_heroCmd", "[{\"player_id\":7,\"pet_id\":2001,\"tone\":1,\"star_level\":1,\"level\":30},"
                        + "{\"player_id\":7,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":30}]");
                    host.Frames(2);
                    ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
                    Facade.Instance.SendNotification("SHOW_EXPEDITION_PANEL");
                    // NextSent advances this read cursor and waits for the panel's data request.
                    // The 26000 reply is only sent after it, as an answer to that request.
                    int read = 0;
                    host.NextSent(ref read, "GetExpeditionDateCmd");
                    host.Server("26000", data);
                    // Two frames let the panel draw the 26000 data before the test body taps
                    // anything.
                    host.Frames(2);
                    test(host);
                }
                finally
                {
                    ItemManager.instance.Clear();
                    HeroManager.instance.Clear();
                    PlayerManager.instance.Clear();
                }
            }
        }

        // On the hard difficulty the panel's button lowers it (26007); a level button asks its enemy team (26003), shown,
        // whose fight button opens the formation; both heroes picked there, its fight button asks the fight (26004),
        // fought to the end, settled (26005) to the reward panel.
        [Fact]
        public void A_levels_enemy_team_is_shown_fought_and_settled_to_the_reward_panel()
        {
            // The data has difficulty 2 and currentLevel 0, so the decrease button has a lower
            // level to go to and level 0 is the one that can be fought.
            _OpenPanel("{\"difficulty\":2,\"currentLevel\":0,\"remaindCount\":1,\"usedHeroList\":[],\"levelRewardMoney\":[]}", host =>
            {
                host.Tap("GUI_ExpeditionPanel/btnDecDifficulty");
                // Lowering the difficulty asks for confirmation first. The request goes out only
                // after the alert's OK, which is why it is checked here and not after the first
                // tap.
                host.Tap("GUI_Alert/btnOK");
                Assert.Equal("<- SetupExpeditionDifficultyCmd 1", host.LastSent("SetupExpeditionDifficultyCmd"));
                host.Tap("GUI_ExpeditionPanel/btnExpeditionLevel0");
                Assert.Contains("\"level\":0", host.LastSent("CheckExpeditionHeroDateCmd"));
                host.Server("26003", "{\"level\":0,\"playerId\":9,\"playerName\":\"Opp\",\"guildName\":\"\",\"otherHeroList\":[{\"heroTplId\":2001,\"heroLevel\":1,\"heroStar\":1,\"heroGrade\":1,\"heroCurrentHp\":100,\"heroMaxHp\":100}]}");
                host.Frames(2);
                Assert.Contains("Opp", host.Show("GUI_ExpeditionOtherTeamPanel"));

                host.Tap("GUI_ExpeditionOtherTeamPanel/btnFight");
                // Ten frames between taps give the formation panel time to open and place each
                // picked hero before the next tap.
                host.Frames(10);
                host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/btnFight");
                // The fight request lists both heroes picked in the formation, 2001 from the first
                // phalanx and 2002 from the third, in that order.
                Assert.Contains("\"fightHeroList\":[2001,2002]", host.LastSent("Expedition_FightCmd"));
                host.Server("26004", "{\"factor\":1000,\"opp_heroes\":[{\"hero_player_id\":9,\"hero_id\":2001,\"hero_grade\":1,\"hero_star\":1,\"hero_lv\":1,"
                    + "\"hero_skills\":[],\"hero_equips\":[],\"hero_hp\":100,\"hero_max_hp\":100,\"hero_mp\":0}],\"expedition_reward\":[]}");
                // The fight plays frame by frame. The loop polls the host's sent lines for up to
                // 30 * 100 = 3000 frames and stops as soon as the result request appears. If the
                // fight never ends, line stays null and the assertion below fails.
                string line = null;
                for (int i = 0; i < 30 * 100 && line == null; i++)
                {
                    host.Frames(1);
                    line = host.server.lines.FirstOrDefault(l => l.StartsWith("<- ExpeditionFightResultCmd "));
                }
                // The asserted fightResult 1000 is the same number the 26004 reply gave as factor.
                Assert.StartsWith("<- ExpeditionFightResultCmd {\"fightResult\":1000,", line);
                host.Server("26005", "{}");
                host.Frames(5);
                // The empty 26005 settlement is enough for the reward panel to appear.
                Assert.NotNull(UnityEngine.GameObject.Find("GUI_CopyReward"));
            });
        }

        // A later reward box shows its money; the box of the level passed takes the rewards (26006), shown in the
        // panel that lists them; the reset button asks to confirm and resets the expedition (26002).
        [Fact]
        public void Reward_boxes_show_or_take_the_rewards_and_the_expedition_is_reset()
        {
            // With currentLevel 1, box 0 belongs to a level already passed and box 1 to a later
            // one. Their amounts, 100 and 250, come from levelRewardMoney in that order.
            _OpenPanel("{\"difficulty\":1,\"currentLevel\":1,\"remaindCount\":1,\"usedHeroList\":[],\"levelRewardMoney\":[100,250]}", host =>
            {
                // Tapping the later box only shows its amount, 250, and sends no request.
                host.Tap("GUI_ExpeditionPanel/btnReward1");
                host.Frames(1);
                Assert.Contains("250", host.Show("GUI_ExpeditionRewardPanel"));
                // Tapping the passed level's box asks for its reward, and the 26006 reply's
                // itemNum 300 is what the panel then lists.
                host.Tap("GUI_ExpeditionPanel/btnReward0");
                Assert.NotNull(host.LastSent("GetExpeditionRewardCmd"));
                host.Server("26006", "[{\"type\":1,\"itemTplId\":0,\"itemNum\":300}]");
                host.Frames(2);
                Assert.Contains("300", host.Show("GUI_ExpeditionGetRewardPanel"));

                host.Tap("GUI_ExpeditionPanel/btnResetExpedition");
                // The reset request goes out only after the alert's OK. Its trailing 1 is the
                // serverNo set in _OpenPanel.
                host.Tap("GUI_Alert/btnOK");
                Assert.Equal("<- ResetExpeditionDataCmd 1", host.LastSent("ResetExpeditionDataCmd"));
            });
        }
    }
}
