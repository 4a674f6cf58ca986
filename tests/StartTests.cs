using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using Basic.Net.Protocol;
using Host;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The start from Main: the entry screen, the guest login, the server list, a role, entering the game, the loading.
    public class StartTests : IDisposable
    {
        /// <summary>
        /// A module with empty start and dispose steps, so going to it ends whichever module the
        /// last test left running and starts nothing in its place.
        /// </summary>
        private class NoModule : Basic.Managers.Helper.BaseModule
        {
            protected override void _Start() { }
            protected override void _Dispose() { }
        }

        // Each test starts as Dispose leaves the game: a test of another class may leave requests waiting for replies.
        public StartTests()
        {
            Dispose();
        }

        // What the login joined is taken apart again, so that the next test starts clean.
        public void Dispose()
        {
            foreach (Type type in new[] { typeof(UIModule), typeof(SetupModule), typeof(MailModule), typeof(TaskModule), typeof(HornMoudule),
                typeof(ShopModule), typeof(BackPackModule), typeof(EquipmentStrengthenModule), typeof(HeroModule), typeof(SignInModule),
                typeof(LotteryModule), typeof(PlayerModule), typeof(ExpeditionModule), typeof(com.BelleNix.Chat.ChatMoudule), typeof(PVPModule),
                typeof(ActivityModule), typeof(EnchantingModule), typeof(SocialModule), typeof(NewActivityModule), typeof(NoticesModule),
                typeof(SuperLotteryModule), typeof(LostQteModule), typeof(GuideModule) })
            {
                // Dispose also runs from the constructor, before any login has joined these
                // modules, so each removal here must hold for a module that was never added. A
                // module the login joins but this list leaves out stays joined into the next test.
                ModuleManager.instance.RemoveAdditionalModule(type);
            }
            // Leaving the current module, such as the town or the loading, runs its own dispose
            // step before the next test starts.
            ModuleManager.instance.GotoModule(typeof(NoModule));
            // Each send still waiting is then taken off by a faked receive until the count is 0,
            // so no stale reply is owed to the next test.
            ProtocolManager.instance.offlineSender = null;
            while (SenderWatcher.instance.sendCount > 0) SenderWatcher.instance.OnReceive();
            // The socket is open only once Enter has connected to the local server. The
            // entry-screen tests never get that far.
            if (SocketManager.instance.socket != null) SocketManager.instance.socket.Close(true);
        }

        private static string SERVER_LIST { get { return "{\"platformId\":1,\"userId\":\"u1\",\"gameTick\":\"t\",\"serverList\":[{\"serverNo\":1,\"serverName\":\"One\",\"serverIp\":\"127.0.0.1\",\"serverPort\":" + GameConfig.PORT + ",\"status\":2}],\"serverTime\":100,\"notice\":\"\",\"isBinded\":0,\"BindedPlatformId\":0,\"BindedUserId\":\"\",\"hadLoginServerList\":null}"; } }

        // Main: the Scene's last step enters the first module, InitializeModule.
        private static void _Start(GameHost host)
        {
            host.Start();
            host.Frames(2);
        }

        /// <summary>
        /// This polls for at most 2 seconds of clock time, one frame per round, and checks at least
        /// once. It matches the start of a logged line, so cmd may carry the first fields of the
        /// JSON. A line sent earlier counts too, so a second send of the same command needs
        /// NextSent from a saved index, or the count check used at the end.
        /// </summary>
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

        /// <summary>
        /// This uses the same 2-second polling as _Sent. GameObject.Find returns active objects
        /// only, so an inactive panel counts as not shown.
        /// </summary>
        private static bool _Shown(GameHost host, string path)
        {
            DateTime end = DateTime.Now.AddSeconds(2);
            do
            {
                if (GameObject.Find(path) != null) return true;
                host.Frames(1);
            } while (DateTime.Now < end);
            return false;
        }

        // Main up to the reply to 10004: the guest login, the server list, Enter, no role yet so one is created.
        private static void _EnterGame(GameHost host)
        {
            _Start(host);
            host.Frames(10);
            Assert.True(_Sent(host, "Get_server_listCmd"));
            host.Server("Get_server_listCmd", SERVER_LIST);
            host.Frames(3);
            // Enter sends the enter-server request and then the login. Both are checked only by
            // prefix.
            host.Tap("GUI_Entry/btnEnter");
            Assert.True(_Sent(host, "Send_enter_server_listCmd {\"platformId\":1,\"userId\":\"u1\",\"serverNo\":1}"));
            Assert.True(_Sent(host, "LoginCmd {\"sn\":1,"));
            // An empty role list is what makes the game ask to create a role.
            host.Server("LoginCmd", "[]");
            Assert.True(_Sent(host, "CreatRoleCmd {\"sn\":1}"));
            // The id 42 given here must come back as playerId in EnterGameCmd, and _Loading's
            // GetPlayerInfoCmd uses the same 42.
            host.Server("CreatRoleCmd", "{\"id\":42}");
            Assert.True(_Sent(host, "EnterGameCmd {\"sn\":1,\"playerId\":42"));
            host.Server("EnterGameCmd", "{\"curTimeZone\":8,\"curTime\":1000}");
        }

        [Fact]
        public void Main_shows_the_entry_screen_with_its_version_then_the_chosen_server_from_the_list()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                _Start(host);
                host.Frames(10);
                Assert.Contains("num \"版本号：1.0.7\"", host.Show("GUI_Entry"));
                Assert.True(_Sent(host, "Get_server_listCmd {\"platform\":\"zalmerio\""));
                host.Server("Get_server_listCmd", SERVER_LIST);
                host.Frames(3);
                Assert.Contains("server \"1区 One\"", host.Show("GUI_Entry"));
            }
        }

        [Fact]
        public void An_error_code_in_the_server_list_reply_shows_its_text_in_an_alert()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                _Start(host);
                host.Frames(10);
                Assert.True(_Sent(host, "Get_server_listCmd"));
                // The reply has an empty body and error code 2. The alert's text carries that code
                // in brackets.
                host.server.Send(ProtocolCodec.BuildReply("Get_server_listCmd", "", 2));
                Assert.True(_Shown(host, "GUI_Alert_BtnOK"));
                Assert.Contains("服务器错误（2），请稍后再试。", host.Show("GUI_Alert_BtnOK"));
            }
        }

        [Fact]
        public void A_tapped_star_of_the_login_screen_game_counts_a_hit_and_a_combo()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                _Start(host);
                host.Frames(10);
                host.Tap("GUI_Entry/StarGame/star_0");
                host.Frames(1);
                string shown = host.Show("GUI_Entry/StarGame");
                Assert.DoesNotContain("txtHitNum \"\"", shown);
                Assert.DoesNotContain("txtHitNum \"0\"", shown);
                Assert.Contains("txtComboHit \"Combo +", shown);
            }
        }

        // The loading's table check and its requests answered, as host/example.txt does; the sign-in table refused with signInError if given.
        private static void _Loading(GameHost host, int level = 3, int signInError = 0)
        {
            Assert.True(_Sent(host, "16000"));
            host.Server("16000", "[]");
            // No reply is pushed until this request has been seen, so every reply below arrives
            // after the loading has sent it.
            Assert.True(_Sent(host, "HaveNewPrivateChatCmd"));
            host.Server("UpdatePhysicalStrengthCmd", "null");
            host.Server("Get_server_modeCmd", "{}");
            // These values show in the town as checked later: coin 1200, diamond 35, and strength
            // 50 of max 60 shown as "50/60".
            host.Server("GetPlayerInfoCmd", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":" + level + ",\"playerCoin\":1200,\"playerDiamond\":35,\"playerPhysicalStrength\":50,\"playerMaxPhysicalStrength\":60}");
            host.Server("Update_achievementCmd", "[]");
            host.Server("Update_timeCmd", "null");
            host.Server("Get_item_infoCmd", "[]");
            host.Server("Update_heroCmd", "[]");
            // Copy data is needed for both types 1 and 2, one reply each.
            host.Server("Get_copy_dataCmd", "{\"type\":1,\"left_wipe_times\":3,\"turn_data\":[]}");
            host.Server("Get_copy_dataCmd", "{\"type\":2,\"left_wipe_times\":3,\"turn_data\":[]}");
            host.Server("Update_teamCmd", "{}");
            // A nonzero signInError sends the reply with an empty body and that error code.
            if (signInError == 0) host.Server("Daily_sign_tplCmd", "{\"month\":12,\"daily_sign_tpl_list\":[]}");
            else host.Server("Daily_sign_tplCmd", "", signInError);
            host.Server("HaveNewPrivateChatCmd", "{\"haveNewPrivateChat\":0}");
            host.Server("Player_rankCmd", "{\"rank_player_list\":[]}");
            host.Server("Pvp_reward_tplCmd", "{}");
        }

        [Fact]
        public void A_guest_without_a_role_creates_one_enters_the_game_and_the_loading_ends_in_the_town()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                _EnterGame(host);
                _Loading(host);
                Assert.True(_Shown(host, "GUI_TownUIBar"));
                Assert.Equal("TownModule", ModuleManager.instance.currentModule.GetType().Name);
                string town = host.Show("GUI_TownUIBar");
                Assert.Contains("txtPlayerCoin \"1200\"", town);
                Assert.Contains("txtPlayerDiamond \"35\"", town);
                Assert.Contains("txtPlayerPhysicalStrength \"50/60\"", town);
                // the stamina bar's hint shows while the bar is held, with the buys that a VIP 5 has
                host.Server("Update_player_info_longCmd", "{\"name\":\"playerVipLevel\",\"value\":5}");
                host.Frames(2);
                host.Press("GUI_TownUIBar/topBar/imgPhyStrengthBar");
                Assert.Contains("barPhyStrengthHint\n", host.Show("GUI_TownUIBar/topBar"));
                Assert.Contains("m_labBuyStrengthNum \"0/7\"", host.Show("GUI_TownUIBar/topBar"));
                host.Release("GUI_TownUIBar/topBar/imgPhyStrengthBar");
                Assert.Contains("barPhyStrengthHint (inactive)", host.Show("GUI_TownUIBar/topBar"));
                // at full, no countdowns
                host.Server("UpdatePhysicalStrengthCmd", "{\"physicalStrength\":60}");
                host.Frames(1);
                host.Press("GUI_TownUIBar/topBar/imgPhyStrengthBar");
                host.Frames(70);
                // This is looked up while the bar is still held. The hint goes inactive on
                // release, and Find would then return null.
                Layout_PhyStrengthHintControl hint = GameObject.Find("GUI_TownUIBar/topBar/barPhyStrengthHint").GetComponent<Layout_PhyStrengthHintControl>();
                Assert.True(hint.m_labFullStrength.gameObject.activeInHierarchy);
                Assert.False(hint.m_labNextStrengthTime.gameObject.activeInHierarchy);
                host.Release("GUI_TownUIBar/topBar/imgPhyStrengthBar");

                host.Tap("GUI_TownUIBar/pngPlayerIcon");
                Assert.True(_Shown(host, "GUI_PlayerPanel"));
                Assert.Contains("txtPlayerName \"Ann\"", host.Show("GUI_PlayerPanel"));
            }
        }

        // Each entry of the town, tapped from Main's town: the bar's buttons (the right bar's behind its button) and the
        // hall's buildings, 3D objects whose touches the hall hears through their TouchWatcher. Each opens its area's panel
        // or sends its area's first request; open panels are then closed. The sign-in, the copy book, enchanting and the
        // guild hide the bar while they are open, so they come after the bar's entries, and the guild's module last.
        [Fact]
        public void Each_entry_of_the_town_bar_and_hall_opens_its_area()
        {
            const string R = "GUI_TownUIBar/btnShowRightTownBar GUI_TopRightBar/", T = "GUI_TownUIBar/topBar/", H = "SCENE_Game/Hall/";
            string[,] entries = {
                { "GUI_TownUIBar/pngPlayerIcon GUI_PlayerPanel/btnSystemSeting", "GUI_SystemSetingPanel" },
                { R + "btnHero", "GUI_HeroPanel" }, { R + "btnBackPack", "GUI_BackPack" },
                { R + "btnActivity", "GUI_TaskPanel" }, { R + "btnTask", "GUI_TaskPanel" },
                { "GUI_TownUIBar/btnChat", "<- Get_msgCmd {\"type\":" }, { "GUI_TownUIBar/btnFlashCard", "GUI_Hollyskill" },
                { T + "btnAddCoin", "GUI_ExchangeCoin" }, { T + "btnAddDiamond", "GUI_ShopBuyDiamondPanel" },
                { T + "btnAddPhyStrength", "GUI_ExchangePhyStrength" }, { T + "btnMail", "GUI_MailBox" },
                { T + "btnSpecialActivity", "GUI_SpecialActivity" }, { T + "btnSuperLottery", "<- Send_superlottery_stateCmd" },
                { "GUI_TownUIBar/btnSignIn", "GUI_SignInPanel" },
                { H + "btnPVP", "GUI_PVPPanel" }, { H + "btnshop", "<- Get_shop_commodityCmd {\"shopType\":1}" },
                { H + "BlackShopSprite", "<- Get_shop_commodityCmd {\"shopType\":3}" },
                { H + "btnHideShop", "<- Get_shop_commodityCmd {\"shopType\":2}" },
                { H + "InterstellarShopSprite", "GUI_InterstellarShop" }, { H + "btnLottery", "GUI_Lottery_Panel" },
                { H + "btnExpedition", "GUI_ExpeditionPanel" }, { H + "btnActivityBattle", "GUI_ActivityBattlePanel" },
                { H + "btnProphesy", "GUI_GuildExpeditionPanel" }, { H + "btnBattle", "GUI_BattlePanel" },
                { H + "btnEnchant", "GUI_EnchantingPanel" }, { H + "btnGuild", "GUI_GuildEnterPanel" } };
            using (GameHost host = _Town())
            {
                // every area open at level 30; the magic shop appeared at the server's 1000, so the hall shows it for an hour
                host.Server("GetPlayerInfoCmd", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":30,\"playerVipLevel\":3}");
                host.Server("Get_shop_timeCmd", "{\"shops\":[{\"shopType\":2,\"time\":1000}]}");
                host.Server("UpdateActivityCmd", "[{\"id\":1,\"status\":0,\"progress\":2,\"leftSeconds\":3600,\"pickedRewards\":[]}]");
                host.Frames(2);
                for (int i = 0; i < entries.GetLength(0); i++)
                {
                    // The log length is saved before the taps, so NextSent reads only what this
                    // entry sent.
                    int read = host.server.lines.Length;
                    // Each entry's first column is a list of taps split by spaces, done in order
                    // with two frames after each. The right bar's button is tapped before the
                    // button on it.
                    foreach (string tap in entries[i, 0].Split(' '))
                    {
                        host.Tap(tap);
                        host.Frames(2);
                    }
                    string expect = entries[i, 1];
                    // An expectation starting with "<- " is a request: the word after it is the
                    // command looked for, and that line must start with the whole expectation. For
                    // example, "<- Get_shop_commodityCmd {\"shopType\":1}" looks for
                    // Get_shop_commodityCmd. Anything else is a panel path.
                    if (expect.StartsWith("<- ")) Assert.StartsWith(expect, host.NextSent(ref read, expect.Substring(3).Split(' ')[0]));
                    else Assert.True(_Shown(host, expect), entries[i, 0]);
                    foreach (Panel open in Panel.allPanels.ToArray())
                    {
                        // Every panel but the town's own is destroyed, so the next entry's tap
                        // reaches the town and not a panel left open.
                        if (!(open is TownUIBase)) UnityEngine.Object.Destroy(open.gameObject);
                    }
                    // Unity destroys objects at the end of the frame. This frame lets the destroys
                    // land before the next entry's taps.
                    host.Frames(1);
                }
            }
        }

        // The bar's month is the server's; its refresh runs on after enchanting hid the bar, so the sign-in dot goes out
        // once today is signed; the private-chat dot is the server's.
        [Fact]
        public void The_town_bar_shows_the_server_s_sign_in_month_and_dots()
        {
            using (GameHost host = _Town())
            {
                host.Server("GetPlayerInfoCmd", "{\"playerId\":42,\"playerName\":\"Ann\",\"playerLevel\":30}");
                host.Server("Daily_sign_tplCmd", "{\"month\":4,\"today_get_reward_count\":0,\"get_times\":0,\"daily_sign_tpl_list\":[{\"id\":1,\"good_id\":77,\"num\":300}]}");
                host.Frames(40);
                string bar = host.Show("GUI_TownUIBar");
                Assert.Contains("txtSignMonth \"4\"", bar);
                // The leading spaces and the newline pin the whole child line, so this fails when
                // the line reads "showSignIn (inactive)".
                Assert.Contains("  showSignIn\n", bar);
                Assert.Contains("  SprNewPrivateChat (inactive)\n", bar);
                // Enchanting is opened and closed first: it hides the bar, and the refresh has to
                // keep running after that for the dot to go out.
                host.Tap("SCENE_Game/Hall/btnEnchant");
                Assert.True(_Shown(host, "GUI_EnchantingPanel"));
                host.Tap("GUI_EnchantingPanel/btnClose");
                host.Tap("GUI_TownUIBar/btnSignIn");
                Assert.True(_Shown(host, "GUI_SignInPanel"));
                host.Server("Daily_sign_updateCmd", "{\"month\":4,\"today_get_reward_count\":1,\"get_times\":1}");
                host.Server("HaveNewPrivateChatCmd", "{\"haveNewPrivateChat\":1}");
                host.Tap("GUI_SignInPanel/btnClose");
                host.Frames(40);
                bar = host.Show("GUI_TownUIBar");
                Assert.Contains("  showSignIn (inactive)\n", bar);
                Assert.Contains("  SprNewPrivateChat\n", bar);
                // the holy skill panel gives the bar back when it closes
                host.Tap("GUI_TownUIBar/btnFlashCard");
                Assert.True(_Shown(host, "GUI_Hollyskill"));
                host.Tap("GUI_Hollyskill/btnClose");
                host.Frames(2);
                bar = host.Show("GUI_TownUIBar");
                Assert.Contains("  btnChat\n", bar);
                Assert.Contains("  goRight\n", bar);
                // the next month (64018): the sign-in asks its table again (17002) and the panel shows that month's rewards
                int read = host.server.lines.Length;
                host.Server("Daily_sign_updateCmd", "{\"month\":5,\"today_get_reward_count\":0,\"get_times\":0}");
                // NextSent fails the test when no new Daily_sign_tplCmd follows the push.
                host.NextSent(ref read, "Daily_sign_tplCmd");
                host.Server("Daily_sign_tplCmd", "{\"month\":5,\"today_get_reward_count\":0,\"get_times\":0,\"daily_sign_tpl_list\":[{\"id\":1,\"good_id\":77,\"num\":700}]}");
                host.Tap("GUI_TownUIBar/btnSignIn");
                Assert.True(_Shown(host, "GUI_SignInPanel"));
                host.Frames(2);
                Assert.Contains("txtItemCount \"x700\"", host.Show("GUI_SignInPanel"));
            }
        }

        // The loading's sign-in table (17002) refused: the town comes up, and the next sign-in push (64018) and the sign-in
        // button each ask the table again; its reply fills the open panel.
        [Fact]
        public void A_sign_in_table_refused_at_the_loading_is_asked_again_by_the_next_push_and_by_the_panel()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                _EnterGame(host);
                _Loading(host, signInError: 3);
                Assert.True(_Shown(host, "GUI_TownUIBar"));
                // A refused table must not leave an exception in the engine loop. This is checked
                // after each step below.
                Assert.Null(EngineLoop.lastException);
                // Both later table requests, one from the push and one from the button, are looked
                // for from this index on.
                int read = host.server.lines.Length;
                host.Server("Daily_sign_updateCmd", "{\"month\":4,\"today_get_reward_count\":0,\"get_times\":0}");
                host.Frames(2);
                Assert.Null(EngineLoop.lastException);
                host.NextSent(ref read, "Daily_sign_tplCmd");
                host.Tap("GUI_TownUIBar/btnSignIn");
                Assert.True(_Shown(host, "GUI_SignInPanel"));
                host.Frames(2);
                Assert.Null(EngineLoop.lastException);
                host.NextSent(ref read, "Daily_sign_tplCmd");
                host.Server("Daily_sign_tplCmd", "{\"month\":4,\"today_get_reward_count\":0,\"get_times\":0,\"daily_sign_tpl_list\":[{\"id\":1,\"good_id\":77,\"num\":300}]}");
                host.Frames(2);
                Assert.Contains("txtItemCount \"x300\"", host.Show("GUI_SignInPanel"));
                Assert.Null(EngineLoop.lastException);
            }
        }

        // With no panel open over the town, the carousel of the notices that the server opened shows once they load.
        [Fact]
        public void The_town_shows_the_notices_carousel()
        {
            // The notice picture is a real local file, so its load can finish. It is deleted only
            // after the host is disposed.
            string pic = Path.GetTempFileName();
            using (GameHost host = _Town())
            {
                host.Server("HideModuleCmd", "{\"updateModuleArray\":\"AQE=\"}");
                // The notices are asked for only after the hide-module push above.
                Assert.True(_Sent(host, "Inner_noticesCmd"));
                host.Server("Inner_noticesCmd", "[{\"pic_url\":\"" + pic + "\",\"pic_position\":1}]");
                Assert.True(_Shown(host, "GUI_Notices"));
            }
            File.Delete(pic);
        }

        // On the QTE page a drag centres the nearest QTE: dragged to the second (unlocked), it shows and its button sets it; a drag back shows the first.
        [Fact]
        public void A_drag_on_the_qte_page_chooses_the_second_qte_and_back_the_first()
        {
            using (GameHost host = _Town())
            {
                host.Server("Get_qte_skillCmd", "{\"usingQte\":0,\"qteIds\":\"Ag==\"}");
                host.Tap("GUI_TownUIBar/btnFlashCard");
                Assert.True(_Shown(host, "GUI_Hollyskill"));
                host.Frames(2);
                // A drag of 200 to the left centres the second QTE. The drag of 120 to the right
                // below brings back the first.
                host.Drag("GUI_Hollyskill/Holly/drag", -200, 0);
                host.Frames(2);
                string page = host.Show("GUI_Hollyskill/Holly");
                Assert.Contains("_qteName \"冰封之怒\"", page);
                Assert.Contains("_qteDesc \"战斗中有几率触发，冰冻敌方全体\"", page);
                host.Tap("GUI_Hollyskill/Holly/btnRule");
                // The rule button sets the centred QTE, 2 here.
                Assert.Equal("<- Set_qte_skillCmd {\"usingQte\":2}", host.LastSent("Set_qte_skillCmd"));
                host.Drag("GUI_Hollyskill/Holly/drag", 120, 0);
                host.Frames(2);
                Assert.Contains("_qteName \"雷霆一击\"", host.Show("GUI_Hollyskill/Holly"));
            }
        }

        // With the tutorial on, the loading asks the progress (33001), whose reply the test gives.
        private static void _Tutorial(string process, Action<GameHost> test)
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                // The tutorial flag is global and is read during the loading, so it is set before
                // _EnterGame. It is reset in finally so that a failing test does not leave it on
                // for the tests that follow.
                GameConfig.instance.hasToturial = true;
                try
                {
                    _EnterGame(host);
                    _Loading(host);
                    Assert.True(_Sent(host, "Get_toturial_processCmd"));
                    host.Server("Get_toturial_processCmd", "{\"process\":" + process + "}");
                    test(host);
                }
                finally
                {
                    GameConfig.instance.hasToturial = false;
                }
            }
        }

        private static GUI_ToturialData _GuideStep(GameHost host)
        {
            Assert.True(_Shown(host, "GUI_Toturial"));
            return GameObject.Find("GUI_Toturial").GetComponent<Toturial>().CurrentData;
        }

        // Nothing passed: the learning fight, the shipped replay, plays with its guide to my win; the guide's taps lead on to the town.
        [Fact]
        public void With_the_tutorial_a_new_player_plays_the_learning_fight()
        {
            _Tutorial("[]", host =>
            {
                Assert.Equal((int)ToturialType.ToturialOpp, _GuideStep(host).type);
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                Assert.Equal(DotaType.Toturial, proxy.type);
                Assert.Null(GameObject.Find("GUI_LoginPrepareProgressPanel"));
                // The fight gets at most 1800 frames and stops once it is over. The win is
                // asserted afterwards.
                for (int i = 0; i < 30 * 60 && !proxy.isGameOver; i++)
                {
                    host.Frames(1);
                }
                Assert.True(proxy.isWin);
                // Tapping on through the guide: the fight marked passed, the new hero, then the town.
                host.Tap("GUI_Toturial/imgContentBG");
                host.Frames(1);
                host.Tap("GUI_Toturial/imgContentBG");
                host.Frames(1);
                Assert.Equal((int)ToturialType.CopyDotaAnimation, _GuideStep(host).type);
                host.Tap("GUI_Toturial/imgHitRect");
                Assert.True(_Shown(host, "GUI_GetNewHeroPanel"));
                host.Tap("GUI_GetNewHeroPanel/GUI_Mask");
                Assert.True(_Shown(host, "GUI_NewHeroAnimationPanel"));
                host.Tap("GUI_NewHeroAnimationPanel/btnEnter");
                // Process 8 is sent once the learning fight is done. The next test passes [8,1,27]
                // for a player past that fight.
                Assert.True(_Sent(host, "Complete_toturialCmd {\"process\":8}"));
                Assert.True(_Sent(host, "GetFlashCardInfoCmd"));
            });
        }

        // The learning fight passed: the town, its first guide step and its own requests.
        [Fact]
        public void With_the_tutorial_past_the_learning_fight_the_town_shows_its_first_guide_step()
        {
            _Tutorial("[8,1,27]", host =>
            {
                Assert.True(_Shown(host, "GUI_TownUIBar"));
                GUI_ToturialData step = _GuideStep(host);
                Assert.Equal(new[] { (int)ToturialType.Guide_1004, 1 }, new[] { step.type, step.step });
                Assert.True(_Sent(host, "GetFlashCardInfoCmd"));
                Assert.Null(GameObject.Find("GUI_LoginPrepareProgressPanel"));
                // the step's pointing hand bobs around its place: within its 10 px swing, and back after a full bob (72 frames at speed 5)
                Transform hand = GameObject.Find("GUI_Toturial/imgHand").transform;
                Vector3 home = hand.localPosition;
                for (int i = 0; i < 72; i++)
                {
                    host.Frames(1);
                    Assert.InRange((hand.localPosition - home).magnitude, 0f, 30f);
                }
                Assert.InRange((hand.localPosition - home).magnitude, 0f, 1f);
            });
        }

        // The opponent step (62) passed but not the learning fight: the fight plays again without that step shown again.
        [Fact]
        public void With_the_tutorial_a_passed_opponent_step_is_not_shown_again_in_the_learning_fight()
        {
            _Tutorial("[62]", host =>
            {
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                // The fight's proxy may not exist yet, or may be of another type. It is looked up
                // again each frame, for up to 300 frames.
                for (int i = 0; i < 300 && (proxy == null || proxy.type != DotaType.Toturial); i++)
                {
                    host.Frames(1);
                    proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                }
                Assert.Equal(DotaType.Toturial, proxy.type);
                host.Frames(30);
                GameObject guide = GameObject.Find("GUI_Toturial");
                // A guide already gone counts as the step not being shown.
                Assert.True(guide == null || guide.GetComponent<Toturial>().CurrentData.type != (int)ToturialType.ToturialOpp, "the passed opponent step is shown again");
            });
        }

        // Above level 15 the guide covers every step and leaves: the town comes up whole (its requests, no loading panel).
        [Fact]
        public void With_the_tutorial_a_player_above_level_15_covers_the_steps_and_enters_the_town()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                GameConfig.instance.hasToturial = true;
                try
                {
                    _EnterGame(host);
                    // Level 20 is above 15, so the guide covers every step instead of starting
                    // one.
                    _Loading(host, 20);
                    Assert.True(_Sent(host, "Cover_toturialCmd"));
                    Assert.True(_Sent(host, "GetFlashCardInfoCmd"));
                    Assert.Null(GameObject.Find("GUI_LoginPrepareProgressPanel"));
                }
                finally
                {
                    GameConfig.instance.hasToturial = false;
                }
            }
        }

        /// <summary>
        /// The caller owns the returned host and disposes it.
        /// </summary>
        private static GameHost _Town()
        {
            GameHost host = new GameHost(TextWriter.Null);
            _EnterGame(host);
            _Loading(host);
            Assert.True(_Shown(host, "GUI_TownUIBar"));
            return host;
        }

        // The town from Main, then the player panel's settings button.
        private static GameHost _Setup()
        {
            GameHost host = _Town();
            host.Tap("GUI_TownUIBar/pngPlayerIcon");
            Assert.True(_Shown(host, "GUI_PlayerPanel"));
            host.Tap("GUI_PlayerPanel/btnSystemSeting");
            Assert.True(_Shown(host, "GUI_SystemSetingPanel"));
            return host;
        }

        [Fact]
        public void A_gift_code_from_the_settings_is_sent_and_its_success_hides_the_panel_with_a_hint()
        {
            using (GameHost host = _Setup())
            {
                host.Tap("GUI_SystemSetingPanel/m_btnExchange");
                host.Frames(1);
                Assert.Contains("LabTitle \"兑换礼包\"", host.Show("GUI_ExchangeCodeInputPanel"));
                // The code is typed with spaces on both sides and is sent without them, as
                // "GIFT-7".
                host.Type("GUI_ExchangeCodeInputPanel/Input", " GIFT-7 ");
                host.Tap("GUI_ExchangeCodeInputPanel/Enter");
                Assert.True(_Sent(host, "Send_reward_codeCmd {\"rewardCode\":\"GIFT-7\"}"));
                // An empty reply body is the success that closes the panel and shows the hint.
                host.Server("Send_reward_codeCmd", "");
                host.Frames(2);
                Assert.Null(GameObject.Find("GUI_ExchangeCodeInputPanel"));
                Assert.Contains("兑换成功", host.Show("GUI_Hint"));
            }
        }

        [Fact]
        public void An_invitation_code_from_the_settings_is_sent_as_25000_then_a_gift_code_once()
        {
            using (GameHost host = _Setup())
            {
                host.Tap("GUI_SystemSetingPanel/m_btnInvitation");
                host.Frames(1);
                host.Type("GUI_ExchangeCodeInputPanel/Input", "FRIEND");
                host.Tap("GUI_ExchangeCodeInputPanel/Enter");
                Assert.True(_Sent(host, "InvitationCodeUpCmd {\"code\":\"FRIEND\"}"));
                // opened again for a gift code, the input panel is a new one: empty, it sends the code once
                host.Tap("GUI_ExchangeCodeInputPanel/Close");
                host.Tap("GUI_SystemSetingPanel/m_btnExchange");
                host.Frames(1);
                Assert.Equal("", GameObject.Find("GUI_ExchangeCodeInputPanel/Input").GetComponentInChildren<UIInput>(true).value);
                host.Type("GUI_ExchangeCodeInputPanel/Input", "GIFT-8");
                host.Tap("GUI_ExchangeCodeInputPanel/Enter");
                Assert.True(_Sent(host, "Send_reward_codeCmd"));
                host.Frames(5);
                // _Sent would pass however often the code was sent. Single holds it to exactly one
                // send after the five frames.
                Assert.Single(host.server.lines, l => l.StartsWith("<- Send_reward_codeCmd"));
            }
        }
    }
}
