/*
 * Tests the copy book at two levels. Data tests call BookManager directly inside _WithBook,
 * feeding server replies through _Reply straight into ProtocolManager, and clear the book in a
 * finally block. UI tests start a GameHost, wait for the login connection and initialise the
 * managers they need. They then push replies with host.Server, tap GUI object paths and step
 * frames until the expected panel or sent command appears. _FightTurn and _ActivityFight hold the
 * setup, formation and fight steps that their tests share, and take the expected panel or a
 * chooser callback as the part that differs. Every test that initialises managers clears them in a
 * finally block, so the singleton book, hero and player state does not carry into the next test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Basic.Managers;
using Host;
using PureMVC.Patterns;
using Basic.Net.Protocol;
using Config;
using Xunit;

namespace Tests
{
    // The copy book as the loading panel starts it (BookManager.Init): the shipped chapter, turn and
    // enemy tables, and what the server's copy replies (12900, 12901, 27000, 27004) make of them.
    public class CopyTests
    {
        /// <summary>
        /// Builds a reply with this code and JSON body and hands it to ProtocolManager without any
        /// GameHost or socket. The assertions that follow each call expect the handler to have run
        /// by the time Receive returns.
        /// </summary>
        private static void _Reply(string code, string json)
        {
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply(code, json));
        }

        /// <summary>
        /// Takes a Func instead of an Action so that one helper serves every caller. The tests
        /// return 0 only to satisfy the return type.
        /// </summary>
        private static T _WithBook<T>(System.Func<BookManager, T> run)
        {
            EventManager.instance.Init(); // as the game's start does (InitializeModule): no listener of an earlier game's panels
            BookManager.instance.Init();
            try
            {
                // The book is passed in as the singleton itself, so whatever the lambda's replies
                // write into it is visible to the asserts in the same lambda.
                return run(BookManager.instance);
            }
            finally
            {
                // Runs even when an assertion throws, so copy data from the replies in one test is
                // not left in the singleton book for the next.
                BookManager.instance.Clear();
            }
        }

        [Fact]
        public void The_book_is_built_from_the_tables_with_each_turns_enemy_waves_and_rewards()
        {
            _WithBook(book =>
            {
                // Chapters are indexed from 0 within each DotaType. Normal chapter 0 holds turns
                // 10101, 10102 and 10103 in table order.
                BookChapter first = book.GetChapter(DotaType.Normal, 0);
                Assert.Equal(new[] { 10101, 10102, 10103 }, first.turns.ConvertAll(t => t.id));
                // Each turn points back to the same BookChapter instance that lists it, not to a
                // copy.
                Assert.Same(first, first.turns[1].chapter);
                Assert.Equal(DotaType.Elite, book.GetChapter(DotaType.Elite, 0).type);
                // Paging stays inside one type: the next page after Normal chapter 0 is Normal
                // chapter 1, and the first chapter has no previous page, so GetPrePage returns
                // null.
                Assert.Same(book.GetChapter(DotaType.Normal, 1), book.GetNextPage(first));
                Assert.Null(book.GetPrePage(first));

                // GetBookTurn finds a turn by id across all chapters. Its .turn holds the waves
                // and rewards built from the enemy and turn tables.
                Turn turn = book.GetBookTurn(10101).turn;
                // Turn 10101 has three waves in orders, while order2 is checked to hold heroes
                // 2001 and 2002 in that order.
                Assert.Equal(3, turn.orders.Count);
                Assert.Equal(new[] { 2001, 2002 }, turn.order2.ConvertAll(h => h.tplID));
                // The boss entry keeps its table bonuses: addData.addAttack of 20 and level 5.
                HeroDynamicData boss = turn.order2.Find(h => h.isBoss);
                Assert.Equal(20, boss.addData.addAttack);
                Assert.Equal(5, boss.level);
                // Rewards keep their table order; index 1 is the item reward with id 4001.
                Assert.Equal(TurnReward.Type.Item, turn.itemRewards[1].itemType);
                Assert.Equal(4001, turn.itemRewards[1].itemId);
                // Turns with activity ids, such as 30101, are built as ActivityTurn rather than
                // plain Turn.
                Assert.IsType<ActivityTurn>(book.GetBookTurn(30101).turn);
                return 0;
            });
        }

        [Fact]
        public void The_copy_data_marks_turns_passed_and_an_update_passes_the_next()
        {
            _WithBook(book =>
            {
                // A 12900 reply of type 1 fills the Normal series, as the left_wipe_times check
                // below shows. With only 10101 passed at 3 stars, 10102 is not passed, but its
                // previous turn is. That makes 10102 the chapter's current turn.
                _Reply("12900", "{\"type\":1,\"left_wipe_times\":5,\"turn_data\":[{\"turn_id\":10101,\"star\":3}]}");
                BookTurn second = book.GetBookTurn(10102);
                Assert.True(book.IsTurnPassed(book.GetBookTurn(10101)));
                Assert.False(book.IsTurnPassed(second));
                Assert.True(book.IsPreTurnPassed(second));
                Assert.Same(second, book.GetChapterCurrentTurn(second.chapter));
                Assert.Equal(5, book.GetSeriesData(DotaType.Normal).left_wipe_times);

                // A 12901 reply updates one turn. 10102 at 2 stars becomes passed, its wipe count
                // is stored and IsPassNormalId becomes 10102. The chapter is still not passed
                // because 10103 remains.
                _Reply("12901", "{\"turn_id\":10102,\"star\":2,\"wipe_times_today\":1,\"type\":1}");
                Assert.True(book.IsTurnPassed(second));
                Assert.Equal(1, book.GetTurnData(second).wipe_times_today);
                Assert.Equal(10102, book.IsPassNormalId);
                Assert.False(book.IsChapterPassed(second.chapter));
                return 0;
            });
        }

        [Fact]
        public void The_activity_copies_open_today_come_first_and_their_times_are_kept()
        {
            _WithBook(book =>
            {
                // 27004 sets the book's day. The Activity entry's sub-chapters are then ordered
                // with the copies open on day 3 first, which puts Cursed Town at index 0.
                _Reply("27004", "{\"day\":3}");
                List<BookChapter> activities = book.chapters.Find(c => c.type == DotaType.Activity).chapters;
                Assert.Equal(3, book.today);
                Assert.Equal("Cursed Town", activities[0].chapter.name);
                Assert.Equal(ActivityType.Curse, activities[0].chapter.activityType);

                // Both 27000 and 27001 write into activityLevelData keyed by type_id. The later
                // reply wins, so type 2 ends with 2 times and 30 remaining.
                _Reply("27000", "{\"type_id\":2,\"remain_time\":60,\"times\":1}");
                _Reply("27001", "{\"type_id\":2,\"remain_time\":30,\"times\":2}");
                Assert.Equal(2, book.activityLevelData[2].times);
                Assert.Equal(30, book.activityLevelData[2].remain_time);
                return 0;
            });
        }

        /// <summary>
        /// Opens the turn's level panel through the same notification the book uses, waits two
        /// frames for the panel to be built, then taps its wipe button.
        /// </summary>
        private static void _Wipe(GameHost host, int turn)
        {
            Facade.Instance.SendNotification(BookNotes.SHOW_BATTLE_LEVEL_PANEL, BookManager.instance.GetBookTurn(turn));
            host.Frames(2);
            host.Tap("GUI_BattleLevelPanel/btnWipe");
        }

        // Sweeping from a turn's level panel: an elite turn out of sweeps asks to reset it for the table's
        // diamonds (12905); a normal one within the VIP's free sweeps is swept (12904) and its rewards shown.
        [Fact]
        public void Sweeping_resets_an_elite_turn_out_of_sweeps_or_sweeps_a_normal_one()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(2);
                // Replies sent before the login connection exists would have nowhere to go, so
                // each UI test waits for it first.
                host.WaitForLoginConnection();
                TPLManager.instance.InitWhenSimulator();
                PlayerManager.instance.Init();
                ItemManager.instance.Init();
                BookManager.instance.Init();
                // BookModule is added so that the SHOW_BATTLE_LEVEL_PANEL notification sent by
                // _Wipe has a module to open the level panel.
                ModuleManager.instance.AddAdditionalModule(typeof(BookModule));
                try
                {
                    host.Frames(2);
                    // Player 1 at level 20 with 500 diamonds and VIP level 1. The diamonds pay for
                    // the elite reset and the VIP level sets the free sweeps.
                    host.Server("13001", "{\"playerId\":1,\"playerLevel\":20,\"playerDiamond\":500,\"playerPhysicalStrength\":100,\"playerVipLevel\":1}");
                    // A type 2 (Elite) series where turn 20101 has already been swept 3 times
                    // today, so the elite sweep below asks for a reset instead.
                    host.Server("12900", "{\"type\":2,\"left_wipe_times\":10,\"turn_data\":[{\"turn_id\":20101,\"star\":3,\"wipe_times_today\":3}]}");
                    // The Normal series with 10101 passed, which the second sweep uses.
                    host.Server("12900", "{\"type\":1,\"left_wipe_times\":0,\"turn_data\":[{\"turn_id\":10101,\"star\":3}]}");
                    host.Frames(2);

                    _Wipe(host, 20101);
                    host.Frames(5);
                    // The reset alert only has to mention the cost, so the test checks for the
                    // text "20" anywhere in it.
                    Assert.Contains("20", host.Show("GUI_Alert"));
                    host.Tap("GUI_Alert/btnOK");
                    // Confirming the alert sends the elite reset command naming the turn.
                    Assert.Contains("\"turn_id\":20101", host.LastSent("Reset_Elite_Wipe_TimeUpCmd"));

                    // The elite level panel is closed first, so that the next _Wipe taps the
                    // normal turn's panel rather than the old one.
                    host.Tap("GUI_BattleLevelPanel/btnClose");
                    _Wipe(host, 10101);
                    Assert.Contains("\"turn_id\":10101", host.LastSent("Wipe_copyCmd"));
                    // A 12904 reply holding one sweep: type 1 count 50, type 2 count 9 and item
                    // 4001. The first reward row shows the 50.
                    host.Server("12904", "[{\"wipe_reward\":[{\"type\":1,\"count\":50},{\"type\":2,\"count\":9},{\"type\":3,\"item_id\":4001,\"count\":1}],\"wipe_other_reward\":[]}]");
                    host.Frames(5);
                    Assert.Contains("50", host.Show("GUI_CopyWipeReward/phalanxWipe/item0"));

                    // Swept again with two taps before the reply: six goods take a second row, once.
                    host.Frames(30);
                    // Closing the reward panel returns to the normal turn's level panel, which is
                    // still open for the double tap.
                    host.Tap("GUI_CopyWipeReward/btnClose");
                    host.Tap("GUI_BattleLevelPanel/btnWipe");
                    host.Tap("GUI_BattleLevelPanel/btnWipe");
                    // Six item entries with ids 30011 to 30016, used both as the sweep's rewards
                    // and as the other rewards.
                    string six = string.Join(",", Enumerable.Range(30011, 6).Select(id => "{\"type\":3,\"item_id\":" + id + ",\"count\":1}"));
                    host.Server("12904", "[{\"wipe_reward\":[{\"type\":1,\"count\":50},{\"type\":2,\"count\":9}," + six + "],\"wipe_other_reward\":[" + six + "]}]");
                    host.Frames(5);
                    UnityEngine.GameObject reward = UnityEngine.GameObject.Find("GUI_CopyWipeReward");
                    // The other-reward background and the first sweep row's background are both
                    // expected at height 200 after the two taps and the single reply.
                    Assert.Equal(200, reward.GetComponent<WipeCopyDotaReward>().otherBackgroundSprite.height);
                    Assert.Equal(200, reward.transform.Find("phalanxWipe/item0").GetComponent<WipeItem>().backgroundSprite.height);
                }
                finally
                {
                    // Clears in reverse order of the Init calls above. ModuleManager's BookModule
                    // and the TPL tables are not cleared here.
                    BookManager.instance.Clear();
                    ItemManager.instance.Clear();
                    PlayerManager.instance.Clear();
                }
            }
        }

        // A turn chosen in the book (BookModule): its level panel's fight button, the formation's, the copy
        // asked (12902) and fought to its end, whose stars are sent (12903) and the reply shows the reward
        // panel when won, the fail panel when lost.
        private static void _FightTurn(int heroLevel, int heroExp, string panel, System.Action<GameHost> check = null)
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(2);
                // Set to null before the login connection, as DotaTests._LogIn does too.
                ProtocolManager.instance.offlineSender = null;
                host.WaitForLoginConnection();
                // The chosen game server is set by hand with serverNo 1, standing in for what the
                // login would leave.
                AccountManager.instance.gameServer = new NetProtocol.ServerList { serverNo = 1 };
                TPLManager.instance.InitWhenSimulator();
                PlayerManager.instance.Init();
                HeroManager.instance.Init();
                BookManager.instance.Init();
                try
                {
                    host.Server("13001", "{\"playerId\":7,\"playerLevel\":30,\"playerPhysicalStrength\":100}");
                    // Both heroes get the same level and experience. That decides the fight: level
                    // 20 wins turn 10101, level 1 loses it. With 39990 experience, the 30 from the
                    // reward reaches 40020, which crosses 40000.
                    host.Server("Update_heroCmd", "[{\"player_id\":7,\"pet_id\":2001,\"tone\":1,\"star_level\":1,\"level\":" + heroLevel + ",\"exprience\":" + heroExp + "},"
                        + "{\"player_id\":7,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":" + heroLevel + ",\"exprience\":" + heroExp + "}]");
                    host.Frames(2);
                    ModuleManager.instance.AddAdditionalModule(typeof(BookModule));
                    // Opens turn 10101's level panel directly, skipping the book pages.
                    Facade.Instance.SendNotification(BookNotes.SHOW_BATTLE_LEVEL_PANEL, BookManager.instance.GetBookTurn(10101));
                    host.Frames(2);
                    host.Tap("GUI_BattleLevelPanel/btnFight");
                    host.Frames(10);
                    // Picks the first hero of the first row and then of the third row, so that
                    // both heroes are in the formation.
                    host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                    host.Frames(10);
                    host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
                    host.Frames(10);
                    host.Tap("GUI_FormationPanel/btnFight");
                    // Tapping fight sends the enter command for the turn. The fight only starts on
                    // the 12902 reply below.
                    Assert.Contains("\"turn_id\":10101", host.LastSent("Enter_copy_dataCmd"));
                    // Factor 1000 and rewards of type 12 count 30 (the experience that lifts the
                    // heroes to 21) and item 4001.
                    host.Server("12902", "{\"factor\":1000,\"rewards\":[{\"type\":12,\"item_id\":0,\"count\":30},{\"type\":3,\"item_id\":4001,\"count\":1}]}");

                    string line = null;
                    // Steps one frame at a time, for at most 30 * 300 = 9000 frames. Whenever the
                    // go-next tip is visible it is tapped so that turn 10101's three waves
                    // continue. The loop stops as soon as the server log holds the sent reward
                    // command.
                    for (int i = 0; i < 30 * 300 && line == null; i++)
                    {
                        host.Frames(1);
                        UnityEngine.GameObject tip = UnityEngine.GameObject.Find("GUI_DotaUI/goNextTip");
                        if (tip != null && tip.activeInHierarchy)
                        {
                            host.Tap("GUI_DotaUI/goNextTip");
                        }
                        // Lines the client sent are logged with the "<- " prefix and the command
                        // name. FirstOrDefault keeps line null until one appears.
                        line = host.server.lines.FirstOrDefault(l => l.StartsWith("<- Get_copy_rewardCmd "));
                    }
                    Assert.StartsWith("<- Get_copy_rewardCmd {\"turn_id\":10101,", line);
                    // An empty 12903 reply is enough to open the reward or fail panel; the 60
                    // frames give it time to appear.
                    host.Server("12903", "{}");
                    host.Frames(60);
                    Assert.NotNull(UnityEngine.GameObject.Find(panel));
                    // Runs only while the host and managers are still alive, before the finally
                    // block clears them.
                    if (check != null) check(host);
                }
                finally
                {
                    BookManager.instance.Clear();
                    HeroManager.instance.Clear();
                    PlayerManager.instance.Clear();
                }
            }
        }

        [Fact]
        public void A_turn_chosen_is_entered_fought_and_won_to_the_reward_panel()
        {
            // the heroes are 10 exp short of level 21 (40000), the turn gives 30: a row shows the level-up mark
            _FightTurn(20, 39990, "GUI_CopyReward/phalanxItem/item0", host =>
            {
                // Another 60 frames before the reward panel's hero row is read.
                host.Frames(60);
                UILabel lvup = UnityEngine.GameObject.Find("GUI_CopyReward/phalanxHero/item0/txtLvup").GetComponent<UILabel>();
                // The level-up label must show exactly this text and be fully opaque (alpha 1),
                // and the level label must read the new level, 21.
                Assert.Equal("升级", lvup.text);
                Assert.Equal(1f, lvup.alpha);
                Assert.Equal("21", UnityEngine.GameObject.Find("GUI_CopyReward/phalanxHero/item0/txtLv").GetComponent<UILabel>().text);
            });
        }

        [Fact]
        public void A_turn_lost_shows_the_fail_panel()
        {
            // Heroes at level 1 with no experience lose turn 10101, so the reply opens
            // GUI_CopyFail and no extra check is needed.
            _FightTurn(1, 0, "GUI_CopyFail");
        }

        // A level-30 player with a hero on day 3 (27004); choose opens a copy's turn panel, whose fight button opens the
        // formation, where the hero is picked and whose fight button starts the fight (copy_id, 27002) into the battle.
        private static void _ActivityFight(int copy, System.Action<GameHost> choose)
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(2);
                host.WaitForLoginConnection();
                AccountManager.instance.gameServer = new NetProtocol.ServerList { serverNo = 1 };
                TPLManager.instance.InitWhenSimulator();
                PlayerManager.instance.Init();
                HeroManager.instance.Init();
                BookManager.instance.Init();
                try
                {
                    host.Server("13001", "{\"playerId\":7,\"playerLevel\":30,\"playerPhysicalStrength\":100}");
                    host.Server("Update_heroCmd", "[{\"player_id\":7,\"pet_id\":2001,\"tone\":1,\"star_level\":1,\"level\":30}]");
                    // The day is sent before ActivityModule is added, so the activity list is
                    // already ordered for day 3 when a panel opens.
                    host.Server("27004", "{\"day\":3}");
                    host.Frames(2);
                    ModuleManager.instance.AddAdditionalModule(typeof(ActivityModule));
                    // The caller's taps must leave GUI_ActivityLevelPanel open; the fight button
                    // after two frames depends on it.
                    choose(host);
                    host.Frames(2);
                    host.Tap("GUI_ActivityLevelPanel/btnFight");
                    host.Frames(10);
                    host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                    host.Frames(10);
                    host.Tap("GUI_FormationPanel/btnFight");
                    // A fresh cursor for NextSent, separate from the one each chooser uses for its
                    // own sent command.
                    int read = 0;
                    // Only hero 2001 was picked in the formation, so the start command must name
                    // the copy and heroes [2001].
                    Assert.Contains("\"copy_id\":" + copy + ",\"heros\":[2001]", host.NextSent(ref read, "Copy_active_fight_startCmd"));
                    // An empty reward list with factor 1000 is enough for the battle screen
                    // GUI_DotaUI to open.
                    host.Server("27002", "{\"factor\":1000,\"rewards\":[]}");
                    host.Frames(5);
                    Assert.NotNull(UnityEngine.GameObject.Find("GUI_DotaUI"));
                }
                finally
                {
                    BookManager.instance.Clear();
                    HeroManager.instance.Clear();
                    PlayerManager.instance.Clear();
                }
            }
        }

        // The activity copies as the town opens their list: one closed today shows when it opens; one open today
        // shows its details and asks its times (27000); a level button opens the turn.
        [Fact]
        public void An_activity_copy_chosen_from_its_panel_enters_its_fight()
        {
            // Copy 30201 is the one that level button 0 of Cursed Town's details starts.
            _ActivityFight(30201, host =>
            {
                int read = 0;
                Facade.Instance.SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
                host.Frames(2);
                // Item 1 is the copy closed on day 3. Tapping it shows its notice with its
                // description instead of details.
                host.Tap("GUI_ActivityBattlePanel/phalanx/item1/btnItem");
                Assert.Contains("Dusk desc", host.Show("GUI_ActivityNoticePanel"));
                // Item 0 is Cursed Town, open today, and tapping it first asks for its times with
                // type_id 2.
                host.Tap("GUI_ActivityBattlePanel/phalanx/item0/btnItem");
                Assert.Contains("\"type_id\":2", host.NextSent(ref read, "Get_copy_active_dataCmd"));
                // The details panel opens only after the 27000 reply; zero times still lets it
                // show.
                host.Server("27000", "{\"type_id\":2,\"remain_time\":0,\"times\":0}");
                host.Frames(2);
                Assert.Contains("Cursed Town", host.Show("GUI_ActivityDetailsPanel"));
                host.Tap("GUI_ActivityDetailsPanel/btnLevel0");
            });
        }

        // The guild expedition as the town's prophesy button opens it (SHOW_GUILD_EXPEDITION): its copy shows its
        // details and asks its times (27000), whose times left show; its difficulty button opens the activity turn.
        [Fact]
        public void A_guild_expedition_copy_chosen_from_its_panel_enters_the_activity_fight()
        {
            // Copy 40101 is the one started by difficulty button 1 of the expedition's details.
            _ActivityFight(40101, host =>
            {
                int read = 0;
                Facade.Instance.SendNotification("SHOW_GUILD_EXPEDITION");
                host.Frames(2);
                host.Tap("GUI_GuildExpeditionPanel/phxContent/item0/btnBG");
                Assert.Contains("\"type_id\":4", host.NextSent(ref read, "Get_copy_active_dataCmd"));
                // The times from this reply are what txtLeftNum shows, here 1.
                host.Server("27000", "{\"type_id\":4,\"remain_time\":0,\"times\":1}");
                host.Frames(2);
                Assert.Contains("\"1\"", host.Show("GUI_GuildExpeditionDetailPanel/txtLeftNum"));
                Assert.Contains("Milky Way", host.Show("GUI_GuildExpeditionDetailPanel/txtTitle"));
                host.Tap("GUI_GuildExpeditionDetailPanel/btnDifficulty1");
            });
        }

        // The book as the town opens it, on the current chapter: its left arrow pages back to the first, its elite
        // tab shows the elite chapters, and a turn of the current page opens its level panel.
        [Fact]
        public void The_book_pages_its_normal_and_elite_chapters_to_a_turns_level_panel()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(2);
                host.WaitForLoginConnection();
                TPLManager.instance.InitWhenSimulator();
                PlayerManager.instance.Init();
                BookManager.instance.Init();
                try
                {
                    host.Server("13001", "{\"playerId\":7,\"playerLevel\":30}");
                    // All three turns of Normal chapter 0 are passed, so the current chapter is
                    // chapter 1. The book therefore opens centred on page items[1].
                    host.Server("12900", "{\"type\":1,\"turn_data\":[{\"turn_id\":10101,\"star\":3},{\"turn_id\":10102,\"star\":3},{\"turn_id\":10103,\"star\":3}]}");
                    host.Frames(2);
                    // BookModule is entered directly rather than from the town, and removed in the
                    // finally block below.
                    BookModule.EnterIn(false);
                    Facade.Instance.SendNotification(BookNotes.SHOW_BATTLE_PANEL, DotaType.Normal);
                    host.Frames(2);
                    AsynPhalanx pages = UnityEngine.GameObject.Find("GUI_BattlePanel/scrollView/chapters").GetComponent<AsynPhalanx>();
                    UICenterOnChild center = pages.GetComponent<UICenterOnChild>();
                    Assert.Same(pages.items[1], center.centeredObject);
                    // One tap of the left arrow moves the centre from items[1] back to items[0],
                    // the first chapter.
                    host.Tap("GUI_BattlePanel/btnLeft");
                    host.Frames(2);
                    Assert.Same(pages.items[0], center.centeredObject);

                    host.Tap("GUI_BattlePanel/btnElite");
                    host.Frames(2);
                    // After the elite tab, the chapter list must contain elite chapter 0's page
                    // object.
                    Assert.Contains("GUI_Battle_Elite_0", host.Show("GUI_BattlePanel/scrollView/chapters"));
                    host.Tap("GUI_BattlePanel/btnNormal");
                    host.Frames(2);
                    // turn0 on the template1 page is the first turn of Normal chapter 1, the
                    // current page. Tapping it must open the level panel.
                    host.Tap("GUI_BattlePanel/scrollView/chapters/template1/GUI_Battle_1/turn0");
                    host.Frames(2);
                    Assert.NotNull(UnityEngine.GameObject.Find("GUI_BattleLevelPanel"));
                }
                finally
                {
                    // The module this test entered is removed along with the managers, so it does
                    // not outlive the test.
                    ModuleManager.instance.RemoveAdditionalModule(typeof(BookModule));
                    BookManager.instance.Clear();
                    PlayerManager.instance.Clear();
                }
            }
        }
    }
}
