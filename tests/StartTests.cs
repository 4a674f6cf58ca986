using System;
using System.IO;
using System.Linq;
using Basic.Managers;
using Basic.Net.Protocol;
using Host;
using Xunit;

namespace Tests
{
    // The start from Main: the entry screen, the guest login, the server list, a role, entering the game, the loading.
    public class StartTests
    {
        // Until the modules that the loading panel adds are in the build, the login chain stays out.
        private const string WAITS = "waits for the modules of other areas that LoginPrepareProgressPanel adds";

        private const string SERVER_LIST = "{\"platformId\":1,\"userId\":\"u1\",\"gameTick\":\"t\",\"serverList\":[{\"serverNo\":1,\"serverName\":\"One\",\"serverIp\":\"127.0.0.1\",\"serverPort\":7301,\"status\":2}],\"serverTime\":100,\"notice\":\"\",\"isBinded\":0,\"BindedPlatformId\":0,\"BindedUserId\":\"\",\"hadLoginServerList\":null}";

        private static bool _Sent(GameHost host, string cmd)
        {
            DateTime end = DateTime.Now.AddSeconds(2);
            do
            {
                if (host.server.lines.Any(l => l.StartsWith("<- " + cmd))) return true;
                host.Frames(1);
            } while (DateTime.Now < end);
            return false;
        }

        // Main up to the reply to 10004: the guest login, the server list, Enter, no role yet so one is created.
        private static void _EnterGame(GameHost host)
        {
            host.Start();
            host.Frames(10);
            Assert.True(_Sent(host, "Get_server_listCmd"));
            host.Server("Get_server_listCmd", SERVER_LIST);
            host.Frames(3);
            host.Tap("GUI_Entry/btnEnter");
            Assert.True(_Sent(host, "Send_enter_server_listCmd {\"platformId\":1,\"userId\":\"u1\",\"serverNo\":1}"));
            Assert.True(_Sent(host, "LoginCmd {\"sn\":1,"));
            host.Server("LoginCmd", "[]");
            Assert.True(_Sent(host, "CreatRoleCmd {\"sn\":1}"));
            host.Server("CreatRoleCmd", "{\"id\":42}");
            Assert.True(_Sent(host, "EnterGameCmd {\"sn\":1,\"playerId\":42"));
            host.Server("EnterGameCmd", "{\"curTimeZone\":8,\"curTime\":1000}");
        }

        [Fact(Skip = WAITS)]
        public void Main_shows_the_entry_screen_with_its_version_then_the_chosen_server_from_the_list()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(10);
                Assert.Contains("num \"版本号：1.0.7\"", host.Show("GUI_Entry"));
                Assert.True(_Sent(host, "Get_server_listCmd {\"platform\":\"zalmerio\""));
                host.Server("Get_server_listCmd", SERVER_LIST);
                host.Frames(3);
                Assert.Contains("server \"1区 One\"", host.Show("GUI_Entry"));
            }
        }

        [Fact(Skip = WAITS)]
        public void An_error_code_in_the_server_list_reply_shows_its_text_in_an_alert()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(10);
                Assert.True(_Sent(host, "Get_server_listCmd"));
                host.server.Send(ProtocolCodec.BuildReply("Get_server_listCmd", "", 2));
                host.Frames(3);
                Assert.Contains(OTManager.Get("2"), host.Show("GUI_Alert_BtnOK"));
            }
        }

        [Fact(Skip = WAITS)]
        public void A_guest_without_a_role_creates_one_enters_the_game_and_the_loading_ends_in_the_town()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                _EnterGame(host);
                Assert.True(_Sent(host, "16000"));
                host.Server("16000", "[]");
                Assert.True(_Sent(host, "HaveNewPrivateChatCmd"));
                host.Server("UpdatePhysicalStrengthCmd", "null");
                host.Server("Get_server_modeCmd", "{}");
                host.Server("GetPlayerInfoCmd", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":3,\"playerCoin\":1200,\"playerDiamond\":35,\"playerPhysicalStrength\":50,\"playerMaxPhysicalStrength\":60}");
                host.Server("Update_achievementCmd", "[]");
                host.Server("Update_timeCmd", "null");
                host.Server("Get_item_infoCmd", "[]");
                host.Server("Update_heroCmd", "[]");
                host.Server("Get_copy_dataCmd", "null");
                host.Server("Get_copy_dataCmd", "null");
                host.Server("Update_teamCmd", "{}");
                host.Server("Daily_sign_tplCmd", "{\"month\":12,\"daily_sign_tpl_list\":[]}");
                host.Server("HaveNewPrivateChatCmd", "null");
                host.Frames(20);
                Assert.Equal("TownModule", ModuleManager.instance.currentModule.GetType().Name);
                Assert.Equal("Ann", PlayerManager.me.playerName);
            }
        }
    }
}
