using System.IO;
using System.Linq;
using Basic.Managers;
using Host;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // Heroes, formation and equipment: from the panel's button to the packet sent, and from the reply to what
    // the panel shows.
    public class HeroTests
    {
        private const string HEROES = "[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":5,\"exprience\":0},"
            + "{\"player_id\":1,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":3,\"exprience\":0}]";

        // The game started and connected, the player and his heroes given by the server.
        private static GameHost _Start()
        {
            GameConfig.PORT = 0;
            GameHost host = new GameHost(TextWriter.Null);
            host.Start();
            host.Frames(2);
            OTManager.instance.AddOT(Resourcer.Get<UnityEngine.TextAsset>("OT_" + GameConfig.LANGUAGE).text);
            SocketManager.instance.Init();
            SocketWacher.instance.Connect("127.0.0.1", host.server.port);
            TPLManager.instance.InitWhenSimulator();
            PlayerManager.instance.Init();
            ItemManager.instance.Init();
            HeroManager.instance.Init();
            host.Frames(2);
            host.Server("13001", "{\"playerId\":1,\"playerLevel\":20}");
            host.Server("Update_heroCmd", HEROES);
            host.Frames(1);
            return host;
        }

        private static void _Stop()
        {
            HeroManager.instance.Clear();
            ItemManager.instance.Clear();
            PlayerManager.instance.Clear();
        }

        private static string _Sent(GameHost host, string cmd)
        {
            for (int i = 0; i < 200 && !host.server.lines.Any(l => l.StartsWith("<- " + cmd + " ")); i++)
            {
                System.Threading.Thread.Sleep(10);
            }
            return host.server.lines.LastOrDefault(l => l.StartsWith("<- " + cmd + " "));
        }

        [Fact]
        public void Formation_joins_and_quits_heroes_then_saves_the_arena_team()
        {
            using (GameHost host = _Start())
            {
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = (int)FormationModuleType.PVP });
                host.Frames(10);
                Assert.Contains("imgPhoto [2001]", host.Show("GUI_FormationPanel/firstPhalanx/item0"));
                Assert.Contains("imgPhoto [2002]", host.Show("GUI_FormationPanel/thirdPhalanx/item0"));

                host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
                host.Frames(10);
                FormationProxy proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                Assert.Equal(new[] { 2001, 2002 }, proxy.team.Select(h => h.tplID));
                Assert.Equal(2, host.Show("TeamerPanel").Split('\n').Count(l => l.StartsWith("  GUI_MoveIcon")));

                host.Tap("TeamerPanel/GUI_MoveIcon");
                host.Frames(10);
                Assert.Equal(new[] { 2002 }, proxy.team.Select(h => h.tplID));

                host.Tap("GUI_FormationPanel/btnFight");
                Assert.Equal("<- Update_teamCmd {\"team_power\":375,\"hero_id\":[2002]}", _Sent(host, "Update_teamCmd"));
                Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)));
                Assert.Equal(new[] { 2002 }, HeroManager.instance.GetTeamIDsFromPlayerPrefs(2, 0));
                _Stop();
            }
        }

        [Fact]
        public void Guild_formation_changes_team_and_resets_all_places()
        {
            using (GameHost host = _Start())
            {
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = 11, maxTeamCount = 4 });
                host.Frames(10);
                FormationProxy proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                HeroData sword = HeroManager.instance.GetHeroByPetid(2001), mage = HeroManager.instance.GetHeroByPetid(2002);
                host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/phalanxBtn/item1");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
                host.Frames(10);
                Assert.Equal(2, proxy.currentTeamNum);
                Assert.Equal(new[] { 1, 2 }, new[] { proxy.GetTeamNum(sword), proxy.GetTeamNum(mage) });

                host.Tap("GUI_FormationPanel/btnResetTeam");
                host.Frames(10);
                Assert.Equal(1, proxy.currentTeamNum);
                Assert.Equal(new[] { 0, 0 }, new[] { proxy.GetTeamNum(sword), proxy.GetTeamNum(mage) });
                Assert.Empty(proxy.team);
                host.Tap("GUI_FormationPanel/btnClose");
                Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)));
                _Stop();
            }
        }

        [Fact]
        public void Expedition_formation_lists_heroes_of_level_twenty_with_their_health_left()
        {
            using (GameHost host = _Start())
            {
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":20,\"exprience\":0}]");
                host.Frames(1);
                HeroManager.instance.usedHeroData[2001] = new HeroManager.UserHeroData { heroHp = 30, maxHp = 120, heroMp = 0 };
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = (int)FormationType.Mirror });
                host.Frames(10);
                FormationProxy proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                Assert.Equal(new[] { 2001 }, proxy.heroes.Select(h => h.tplID));
                Assert.Equal(0.25f, UnityEngine.GameObject.Find("GUI_FormationPanel/firstPhalanx/item0/imgHP").GetComponent<UISprite>().fillAmount);
                Assert.Null(UnityEngine.GameObject.Find("GUI_FormationPanel/thirdPhalanx/item0"));
                host.Tap("GUI_FormationPanel/btnClose");
                HeroManager.instance.usedHeroData.Clear();
                _Stop();
            }
        }
    }
}
