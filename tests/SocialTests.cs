/*
 * Exercises mail, sign-in, events, notices, horn, chat, tasks and announcements, most tests in
 * their own GameHost built by _Start and disposed by a using block. Each test initialises the
 * managers it needs, registers the module, pushes server packets with host.Server and advances
 * frames. It then asserts on panel text from host.Show, or on request lines that _Sent finds in
 * the server's log. The class has no Dispose, so tests remove their modules and clear managers at
 * their own end. One sign-in test skips the host and feeds replies straight into ProtocolManager.
 */
using System.IO;
using System.Linq;
using Basic.Managers;
using Basic.Net.Protocol;
using Host;
using PureMVC.Patterns;
using Xunit;

namespace Tests
{
    // Mail, sign-in, events, notices, horn and announcements: from the panel's button to the packet sent, and
    // from the reply to what the panel shows.
    public class SocialTests
    {
        // The game started, connected, its texts and shipped tables read, as InitializeModule and the loading
        // panel leave it.
        private static GameHost _Start()
        {
            GameHost host = new GameHost(TextWriter.Null);
            host.Start();
            host.Frames(2);
            // The login connection is awaited before the tables load; the two frames after let the
            // loading settle.
            host.WaitForLoginConnection();
            TPLManager.instance.InitWhenSimulator();
            host.Frames(2);
            return host;
        }

        // The last packet that the server stand-in got starting "<- " + start (waits for it a moment).
        private static string _Sent(GameHost host, string start)
        {
            // Polls at most 200 times with 10 ms sleeps, about two seconds, and stops as soon as a
            // matching line appears.
            for (int i = 0; i < 200 && !host.server.lines.Any(l => l.StartsWith("<- " + start)); i++)
            {
                System.Threading.Thread.Sleep(10);
            }
            // The last match is returned, so the latest request with that prefix wins. null comes
            // back if none appeared in time, which the NotNull assertions rely on.
            return host.server.lines.LastOrDefault(l => l.StartsWith("<- " + start));
        }

        [Fact]
        public void Mail_list_open_read_and_take_the_attachments()
        {
            using (GameHost host = _Start())
            {
                MailManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(MailModule));
                // A mail carrying 300 of item 77 is pushed before the panel opens; one frame lets
                // the manager store it.
                host.Server("Update_mailsCmd", "[{\"mail_id\":5,\"title\":\"Hello\",\"sender\":\"GM\",\"stamp\":86400,\"status\":0,\"mail_attach_items\":[{\"tplId\":77,\"count\":300}]}]");
                host.Frames(1);
                Facade.Instance.SendNotification(MailNotes.SHOW_MAIL_PANEL);
                host.Frames(2);
                Assert.Contains("labelTitle \"Hello\"", host.Show("GUI_MailBox/phalanx/item0"));

                host.Tap("GUI_MailBox/phalanx/item0");
                // The trailing space in the prefix matches this command only, not a longer name
                // that starts the same way.
                Assert.Equal("<- Get_mail_contentCmd {\"mail_id\":5}", _Sent(host, "Get_mail_contentCmd "));
                host.Server("Get_mail_contentCmd", "{\"mail_id\":5,\"content\":\"A gift\"}");
                host.Frames(2);
                string details = host.Show("GUI_MailDetails");
                Assert.Contains("labelContent \"A gift\"", details);
                // An unread mail with attachments offers to take them, and the attachment's count
                // shows as X300.
                Assert.Contains("labelRead \"领取\"", details);
                Assert.Contains("numLabel \"X300\"", details);

                host.Tap("GUI_MailDetails/buttonRead");
                // Taking sends the mail's id in a list. The empty reply brings up the alert naming
                // the attachment received with x300.
                Assert.Equal("<- Read_mailCmd {\"mails\":[5]}", _Sent(host, "Read_mailCmd "));
                host.Server("Read_mailCmd", "{}");
                host.Frames(2);
                string alert = host.Show("GUI_AlertPanel");
                Assert.Contains("\"已领取邮件附件\"", alert);
                Assert.Contains("num \"x300\"", alert);

                // Mails 6 and 7 arrive as a new list, and item1 shows mail 7. Read-all asks for
                // confirmation before it sends anything.
                host.Server("Update_mailsCmd", "[{\"mail_id\":6,\"title\":\"Six\",\"status\":0,\"mail_attach_items\":[{\"tplId\":78,\"count\":1}]},"
                    + "{\"mail_id\":7,\"title\":\"Seven\",\"status\":0,\"mail_attach_items\":[]}]");
                host.Frames(1);
                Assert.Contains("labelTitle \"Seven\"", host.Show("GUI_MailBox/phalanx/item1"));
                host.Tap("GUI_MailBox/btnReadAll");
                host.Frames(1);
                Assert.Contains("\"确定领取全部邮件吗？\"", host.Show("GUI_Alert"));
                host.Tap("GUI_Alert/btnOK");
                // The prefix with [6 picks the read-all request over the earlier one for mail 5.
                // Mail 5, taken already, is not in the list.
                Assert.Equal("<- Read_mailCmd {\"mails\":[6,7]}", _Sent(host, "Read_mailCmd {\"mails\":[6"));
                ModuleManager.instance.RemoveAdditionalModule(typeof(MailModule));
                MailManager.instance.Clear();
            }
        }

        [Fact]
        public void Sign_in_shows_the_month_and_signs_today_for_its_reward()
        {
            using (GameHost host = _Start())
            {
                PlayerManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(SignInModule));
                host.Server("13001", "{\"playerId\":1,\"playerLevel\":10}");
                // The templates arrive with id 2 before id 1, yet item1 shows id 2's x500, so the
                // panel orders the days by id. With get_times 1, item1 is the day marked takeable.
                host.Server("Daily_sign_tplCmd", "{\"month\":6,\"today_get_reward_count\":0,\"get_times\":1,\"daily_sign_tpl_list\":["
                    + "{\"id\":2,\"type\":0,\"good_id\":77,\"num\":500},{\"id\":1,\"type\":0,\"good_id\":78,\"num\":20}]}");
                host.Frames(1);
                Facade.Instance.SendNotification(SignInNote.SHOW_SIGNIN_PANEL);
                host.Frames(3);
                Assert.Contains("txtCurrentMounth \"6\"", host.Show("GUI_SignInPanel"));
                Assert.Contains("txtItemCount \"x500\"", host.Show("GUI_SignInPanel/phalanx/item1"));
                Assert.Contains("goCanReceive\n", host.Show("GUI_SignInPanel/phalanx/item1"));

                // Tapping the takeable day sends the reward request. The reply's good 77 with
                // count 500 shows as coins x500 in the reward panel.
                host.Tap("GUI_SignInPanel/phalanx/item1");
                Assert.NotNull(_Sent(host, "Daily_sign_rewardCmd "));
                host.Server("Daily_sign_rewardCmd", "{\"month\":6,\"today_get_reward_count\":1,\"get_times\":2,\"good_id\":77,\"count\":500}");
                host.Frames(2);
                Assert.Contains("m_labGoodsInfor \"铜钱x500\"", host.Show("GUI_GetSignInRewardPanel"));

                // The update with get_times 2 turns item1 to received.
                host.Server("Daily_sign_updateCmd", "{\"month\":6,\"today_get_reward_count\":1,\"get_times\":2}");
                host.Frames(1);
                Assert.Contains("goIsReceive\n", host.Show("GUI_SignInPanel/phalanx/item1"));

                // A day that cannot be taken opens its item's info instead; item0 holds good 78,
                // shown as diamonds.
                host.Tap("GUI_SignInPanel/phalanx/item0");
                host.Frames(1);
                Assert.Contains("txtItemName \"钻石\"", host.Show("GUI_SignInRewardItemInfoPanel"));
                host.Tap("GUI_SignInPanel/btnSignRewardInfo");
                host.Frames(1);
                Assert.Contains("\"每月签到满一定天数可领取奖励\"", host.Show("GUI_SignInRewardPanel"));
                ModuleManager.instance.RemoveAdditionalModule(typeof(SignInModule));
                PlayerManager.instance.Clear();
            }
        }

        [Fact]
        public void Events_list_their_rewards_and_claim_one()
        {
            using (GameHost host = _Start())
            {
                NewActivityManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(NewActivityModule));
                // Activity 1 with progress 2 is pushed first. Opening the panel still sends
                // UpdateActivityCmd, as the NotNull below checks.
                host.Server("UpdateActivityCmd", "[{\"id\":1,\"status\":0,\"progress\":2,\"leftSeconds\":3600,\"pickedRewards\":[]}]");
                host.Frames(1);
                Facade.Instance.SendNotification(NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL);
                host.Frames(2);
                Assert.NotNull(_Sent(host, "UpdateActivityCmd "));
                string panel = host.Show("GUI_SpecialActivity");
                Assert.Contains("activityNameLabel \"登录有礼\"", panel);
                Assert.Contains("activityProgressDesc \"已登录2天\"", panel);
                // Reward rows are listed per step, with item1 the three-day step; a reward icon
                // inside a row opens that item's info.
                Assert.Contains("descLabel \"登录3天\"", host.Show("GUI_SpecialActivity/details/rewards/item1"));
                host.Tap("GUI_SpecialActivity/details/rewards/item1/rewards/item0");
                host.Frames(1);
                Assert.Contains("txtItemName \"铜钱\"", host.Show("GUI_NewActivityRewardsItemInfoPanel"));

                // Claiming row item0 sends the activity id with progress 1. Reply result 1 shows
                // the received alert with x50 and marks the row claimed.
                host.Tap("GUI_SpecialActivity/details/rewards/item0/claimBtn");
                Assert.Equal("<- ClaimActivityRewardsCmd {\"id\":1,\"progress\":1}", _Sent(host, "ClaimActivityRewardsCmd "));
                host.Server("ClaimActivityRewardsCmd", "{\"result\":1,\"activityId\":1,\"proccess\":1}");
                host.Frames(2);
                string alert = host.Show("GUI_AlertPanel");
                Assert.Contains("\"已领取活动奖励\"", alert);
                Assert.Contains("num \"x50\"", alert);
                Assert.Contains("claimedFlag\n", host.Show("GUI_SpecialActivity/details/rewards/item0"));

                // A later update with progress 3 redraws the open details to three days.
                host.Server("UpdateNewActivityCmd", "[{\"id\":1,\"status\":0,\"progress\":3,\"leftSeconds\":3000,\"pickedRewards\":[1]}]");
                host.Frames(1);
                Assert.Contains("activityProgressDesc \"已登录3天\"", host.Show("GUI_SpecialActivity/details"));
                ModuleManager.instance.RemoveAdditionalModule(typeof(NewActivityModule));
                NewActivityManager.instance.Clear();
            }
        }

        [Fact]
        public void The_notice_carousel_shows_the_notices_pictures_and_moves_to_a_point()
        {
            string host_ = GameConfig.HOST;
            // A fresh temp folder holds two one-byte pictures. GameConfig.HOST is pointed at it,
            // so the notices' pic_url values load these files, and the old value is kept so it can
            // be put back.
            string dir = Path.Combine(Path.GetTempPath(), "notices" + System.Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(dir + "a.png", new byte[] { 1 });
            File.WriteAllBytes(dir + "b.png", new byte[] { 2 });
            using (GameHost host = _Start())
            {
                GameConfig.HOST = dir;
                host.Frames(10);  // the entry screen settles
                foreach (Panel open in Panel.allPanels.ToArray())
                {
                    Pool.Recycle(open.gameObject);  // the carousel shows only over no other panel, as in the town
                }
                // The module is added before the manager's Init, and the notices request is seen
                // after Init.
                ModuleManager.instance.AddAdditionalModule(typeof(NoticesModule));
                InnerNoticesManager.instance.Init();
                Assert.NotNull(_Sent(host, "Inner_noticesCmd "));
                host.Server("Inner_noticesCmd", "[{\"pic_url\":\"a.png\",\"pic_position\":2},{\"pic_url\":\"b.png\",\"pic_position\":1}]");
                // Allows up to 60 frames for the pictures to load and the panel to appear,
                // recycling any panel opened meanwhile on every frame.
                for (int i = 0; i < 60 && UnityEngine.GameObject.Find("GUI_Notices") == null; i++)
                {
                    foreach (Panel open in Panel.allPanels.ToArray())
                    {
                        Pool.Recycle(open.gameObject);  // the login's passing hints: in the town none is open
                    }
                    host.Frames(1);  // the pictures load
                }
                Assert.StartsWith("GUI_Notices\n", host.Show("GUI_Notices"));
                // item0 shows a and item1 shows b, following the order of the reply's list.
                Assert.Equal("a", UnityEngine.GameObject.Find("GUI_Notices/phalanx/item0/img").GetComponent<UITexture>().mainTexture.name);
                Assert.Equal("b", UnityEngine.GameObject.Find("GUI_Notices/phalanx/item1/img").GetComponent<UITexture>().mainTexture.name);

                // Tapping the second point centres the carousel on item1 after one frame.
                host.Tap("GUI_Notices/points/item1");
                host.Frames(1);
                Assert.Equal("item1", UnityEngine.GameObject.Find("GUI_Notices").GetComponent<Layout_NoticesPanel>().imgCenterOnChild.centeredObject.name);
                ModuleManager.instance.RemoveAdditionalModule(typeof(NoticesModule));
                InnerNoticesManager.instance.Clear();
                // GameConfig.HOST is static, so it is restored before the next test.
                GameConfig.HOST = host_;
            }
        }

        // The town bar's horn (GUI_TownUIBar/horn) alone; the loading starts the horn's manager and module.
        [Fact]
        public void The_horn_cries_a_system_notice_with_its_parameters_and_scrolls_it()
        {
            using (GameHost host = _Start())
            {
                HornManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(HornMoudule));
                // Only the horn child of the town bar prefab is instantiated. The notice's two
                // parameters fill the text, and 200 frames give it time to arrive.
                UnityEngine.GameObject horn = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("GUI_TownUIBar").transform.Find("horn").gameObject);
                host.Server("System_noticeCmd", "{\"notice_id\":1,\"notice_params\":[\"Ann\",\"Zed\"]}");
                host.Frames(200);
                UILabel label = horn.GetComponent<Layout_HornPanel>().Labtxt;
                Assert.Equal("恭喜Ann获得英雄Zed", label.text);
                // Each frame moves the label 2 to the left, as the next frame shows.
                float x = label.transform.localPosition.x;
                host.Frames(1);
                Assert.Equal(x - 2, label.transform.localPosition.x);

                // Two more notices are queued at once, and 2000 frames collect every text shown;
                // both appear, so neither is lost to the other.
                host.Server("System_noticeCmd", "{\"notice_id\":1,\"notice_params\":[\"Bob\",\"Kay\"]}");
                host.Server("System_noticeCmd", "{\"notice_id\":1,\"notice_params\":[\"Cid\",\"Lux\"]}");
                System.Collections.Generic.HashSet<string> shown = new System.Collections.Generic.HashSet<string>();
                for (int i = 0; i < 2000; i++)
                {
                    host.Frames(1);
                    shown.Add(label.text);
                }
                Assert.Contains("恭喜Bob获得英雄Kay", shown);
                Assert.Contains("恭喜Cid获得英雄Lux", shown);
                ModuleManager.instance.RemoveAdditionalModule(typeof(HornMoudule));
                HornManager.instance.Clear();
            }
        }

        // The town's sign-in button is lit while today's reward, or its VIP double, can still be taken.
        [Fact]
        public void Sign_in_can_be_taken_once_a_day_and_again_for_the_vip_double()
        {
            PlayerManager.instance.Init();
            SignInManager.instance.Init();
            // Replies go straight through ProtocolManager.Receive with no host or frames, so
            // isOperate is read right after each reply.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerVipLevel\":3}"));
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("Daily_sign_tplCmd", "{\"month\":6,\"today_get_reward_count\":0,\"get_times\":0,"
                + "\"daily_sign_tpl_list\":[{\"id\":1,\"least_vip\":2},{\"id\":2,\"least_vip\":5}]}"));
            Assert.True(SignInManager.instance.isOperate);
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("Daily_sign_updateCmd", "{\"month\":6,\"today_get_reward_count\":1,\"get_times\":1}"));
            Assert.True(SignInManager.instance.isOperate);
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("Daily_sign_updateCmd", "{\"month\":6,\"today_get_reward_count\":2,\"get_times\":1}"));
            Assert.False(SignInManager.instance.isOperate);
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("Daily_sign_updateCmd", "{\"month\":6,\"today_get_reward_count\":1,\"get_times\":2}"));
            Assert.False(SignInManager.instance.isOperate);
            PlayerManager.instance.Clear();
        }

        [Fact]
        public void Chat_pulls_each_channel_sends_shows_a_speaker_and_a_private_alert_and_replays_a_shared_fight()
        {
            using (GameHost host = _Start())
            {
                PlayerManager.instance.Init();
                ChatManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(com.BelleNix.Chat.ChatMoudule));
                // Player level 3 is below the world channel's level 5, so the first send is
                // refused with a hint.
                host.Server("13001", "{\"playerId\":1,\"playerLevel\":3,\"playerName\":\"Me\"}");
                host.Frames(1);
                Facade.Instance.SendNotification(com.BelleNix.Chat.ChatNotes.SHOW_CHAT_PANEL);
                host.Frames(30);
                // Opening asks for the world channel, type 2. The 28002 reply fills its list and
                // the free-message count of 3.
                Assert.Equal("<- Get_msgCmd {\"type\":2}", _Sent(host, "Get_msgCmd "));
                host.Server("28002", "{\"chatTimes\":3,\"chatList\":[{\"type\":2,\"subtype\":1,\"fromPlayerId\":9,\"name\":\"Ann\",\"level\":12,\"content\":\"hi all\"}]}");
                host.Frames(2);
                Assert.Contains("content \"hi all\"", host.Show("GUI_ChatPanel/ph/item0"));
                Assert.Contains("Num \"免费次数：3\"", host.Show("GUI_ChatPanel"));

                host.Type("GUI_ChatPanel/uiInput", "hello");
                host.Tap("GUI_ChatPanel/send");
                Assert.Equal("5级才能在世界频道发言", host.LastHint());
                // At level 60, the same typed text is sent on tap with type 2 and no target.
                host.Server("13001", "{\"playerId\":1,\"playerLevel\":60,\"playerName\":\"Me\"}");
                host.Frames(1);
                host.Tap("GUI_ChatPanel/send");
                Assert.Contains("\"type\":2,\"subtype\":1,\"targetPlayerId\":0,\"content\":\"hello\"", _Sent(host, "Send_msg"));
                host.Server("Send_msg_updateCmd", "{\"chatTimes\":0}"); // no free world message left: the buy hint, on the world channel only
                // Reads whether the chat panel's buy hint is shown; it is checked after each
                // channel switch.
                System.Func<bool> buyHint = () => Panel.allPanels.OfType<ChatPanel>().First().GetComponent<Layout_ChatPanel>().buyshow.activeInHierarchy;
                // The fight share from the player himself shows as a Me VS Bob line at item0,
                // moving Ann's message to item1; tapping the line asks for fight 44.
                host.Server("28004", "[{\"type\":2,\"subtype\":2,\"fromPlayerId\":1,\"name\":\"Me\",\"nametwo\":\"Bob\",\"content\":\"1\",\"fightId\":44,\"time\":5}]");
                host.Frames(2);
                Assert.Contains("content \"Me VS Bob，点击观看战斗录像\"", host.Show("GUI_ChatPanel/ph/item0"));
                Assert.True(buyHint());
                host.Tap("GUI_ChatPanel/ph/item0");
                Assert.Equal("<- Share_fight_dataCmd {\"fight_data_id\":44}", _Sent(host, "Share_fight_data"));

                // Tapping Ann's avatar asks for player 9's info, and the 13109 reply shows her
                // guild.
                host.Tap("GUI_ChatPanel/ph/item1/imgItem");
                Assert.Equal("<- Get_chat_player_infoCmd {\"playerId\":9}", _Sent(host, "Get_chat_player_infoCmd "));
                host.Server("13109", "{\"playerId\":9,\"playerName\":\"Ann\",\"level\":12,\"guildName\":\"Owls\"}");
                host.Frames(2);
                Assert.Contains("textGuildName \"Owls\"", host.Show("GUI_PrivateChatPlayerInfoPanel"));
                // A pushed batch lands newest first, and each message under its own channel.
                host.Server("28004", "[{\"type\":2,\"subtype\":1,\"fromPlayerId\":9,\"name\":\"Ann\",\"content\":\"w6\",\"time\":6},"
                    + "{\"type\":2,\"subtype\":1,\"fromPlayerId\":9,\"name\":\"Ann\",\"content\":\"w7\",\"time\":7}]");
                host.Frames(2);
                Assert.Contains("content \"w7\"", host.Show("GUI_ChatPanel/ph/item0"));
                Assert.Contains("content \"w6\"", host.Show("GUI_ChatPanel/ph/item1"));
                // g9 is of type 1, so it stays out of the world list and shows later on the guild
                // channel.
                host.Server("28004", "[{\"type\":1,\"subtype\":1,\"fromPlayerId\":9,\"name\":\"Ann\",\"content\":\"g9\",\"time\":9},"
                    + "{\"type\":2,\"subtype\":1,\"fromPlayerId\":9,\"name\":\"Ann\",\"content\":\"w8\",\"time\":8}]");
                host.Frames(2);
                Assert.Contains("content \"w8\"", host.Show("GUI_ChatPanel/ph/item0"));
                Assert.DoesNotContain("\"g9\"", host.Show("GUI_ChatPanel/ph"));

                // The new-private-chat flag lights the marker. Opening the private chat from Ann's
                // info asks for type 3, names Ann as the target, hides the world buy hint and
                // clears the marker.
                host.Server("28006", "{\"haveNewPrivateChat\":1}");
                host.Frames(1);
                Assert.DoesNotContain("objHasNewPirvateChat (inactive)", host.Show("GUI_ChatPanel"));
                host.Tap("GUI_PrivateChatPlayerInfoPanel/btnChat");
                host.Frames(1);
                Assert.Equal("<- Get_msgCmd {\"type\":3}", _Sent(host, "Get_msgCmd {\"type\":3"));
                Assert.Contains("textPrivateChatTarget \"Ann\"", host.Show("GUI_ChatPanel"));
                Assert.False(buyHint());
                Assert.Contains("objHasNewPirvateChat (inactive)", host.Show("GUI_ChatPanel"));
                // With guildId 5 set, the guild button switches the channel and asks for type 1.
                host.Server("30000", "{\"guildId\":5}");
                host.Frames(1);
                host.Tap("GUI_ChatPanel/btnGuild");
                Assert.Equal("<- Get_msgCmd {\"type\":1}", _Sent(host, "Get_msgCmd {\"type\":1"));
                Assert.False(buyHint());
                host.Server("28002", "{\"chatTimes\":0,\"chatList\":[]}");
                host.Frames(2);
                Assert.Contains("content \"g9\"", host.Show("GUI_ChatPanel/ph/item0"));
                Assert.DoesNotContain("\"w8\"", host.Show("GUI_ChatPanel/ph"));
                // Back on the world channel with chatTimes 0, the buy hint shows again.
                host.Tap("GUI_ChatPanel/btnWorld");
                host.Server("28002", "{\"chatTimes\":0,\"chatList\":[]}");
                host.Frames(2);
                Assert.True(buyHint());
                host.Server("30000", "{\"guildId\":0}");

                // Closing sends CloseChatCmd and removes the panel.
                host.Tap("GUI_ChatPanel/close");
                host.Frames(1);
                Assert.NotNull(_Sent(host, "CloseChatCmd"));
                Assert.DoesNotContain(Panel.allPanels, p => p is ChatPanel);
                // reopened on the guild channel: no world buy hint
                Facade.Instance.SendNotification(com.BelleNix.Chat.ChatNotes.SHOW_CHAT_PANEL);
                host.Frames(30);
                Assert.Contains("buyshow (inactive)", host.Show("GUI_ChatPanel"));
                host.Tap("GUI_ChatPanel/close");
                host.Frames(1);

                // The shared record's replay (28003's reply) is watched.
                MatchData match = new MatchData { atkerID = 1, atkerName = "Me", dfserName = "Bob", random = new byte[0], bgs = new string[0],
                    dotaAtkData = new HeroDynamicData[0], dotaDfsData = new HeroDynamicData[0], other = new MatchData.HeroOther[0], records = new MatchData.Record[0] };
                // A record with only the names filled in is serialised by DotaProxy and sent
                // base64-encoded in the 28003 reply. The record panel shows Bob and a watch
                // button, and watching turns the proxy's replay flag on.
                host.Server("28003", "{\"fight_data\":\"" + System.Convert.ToBase64String(DotaProxy.SerializeDotaSaveData(new[] { match })) + "\"}");
                host.Frames(2);
                Assert.Contains("btnWatch\n", host.Show("GUI_FightRecordPanel"));
                Assert.Contains("\"Bob\"", host.Show("GUI_FightRecordPanel"));
                host.Tap("GUI_FightRecordPanel/btnWatch");
                host.Frames(10);
                Assert.True((Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy).isReplay);
                // Both DotaModule and the chat module are removed so neither stays registered for
                // later tests.
                ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
                ModuleManager.instance.RemoveAdditionalModule(typeof(com.BelleNix.Chat.ChatMoudule));
                ChatManager.instance.Clear();
                PlayerManager.instance.Clear();
            }
        }

        [Fact]
        public void Tasks_list_claim_one_or_all_and_go_to_a_target()
        {
            using (GameHost host = _Start())
            {
                PlayerManager.instance.Init();
                TaskManager.instance.Init();
                ModuleManager.instance.AddAdditionalModule(typeof(TaskModule));
                host.Server("13001", "{\"playerId\":1,\"playerLevel\":10}");
                // Task 201 with status 2 can be claimed, while 202 with status 1 shows the go
                // button. SHOW_TASK_PANEL with 1 opens the daily tasks.
                host.Server("31001", "[{\"id\":201,\"status\":2,\"progress\":1},{\"id\":202,\"status\":1,\"progress\":1}]");
                host.Frames(1);
                Facade.Instance.SendNotification(TaskNotes.SHOW_TASK_PANEL, 1);
                host.Frames(2);
                Assert.Contains("achName \"竞技挑战\"", host.Show("GUI_TaskPanel/phalanx/item0"));
                Assert.Contains("labelReadBtn \"前往\"", host.Show("GUI_TaskPanel/phalanx/item1"));
                Assert.Contains("titil \"日常任务\"", host.Show("GUI_TaskPanel"));

                host.Tap("GUI_TaskPanel/phalanx/item0/btnRead");
                Assert.Equal("<- Ling_achievementCmd {\"id\":[201]}", _Sent(host, "Ling_achievementCmd "));
                // Reply 31002 lists the goods gained, shown as x100 in the alert.
                host.Server("31002", "[{\"goods_id\":77,\"num\":100}]");
                host.Frames(2);
                Assert.Contains("num \"x100\"", host.Show("GUI_AlertPanel"));

                // The claim-all handler is called directly with a null argument and sends both
                // ids, 201 and 202.
                UnityEngine.GameObject.Find("GUI_TaskPanel").GetComponent<TaskPanel>().OnClickAllGet(null);
                Assert.Equal("<- Ling_achievementCmd {\"id\":[201,202]}", _Sent(host, "Ling_achievementCmd {\"id\":[201,"));

                // The go button closes the task panel and sets the proxy's isStart to 1.
                host.Tap("GUI_TaskPanel/phalanx/item1/btnRead");
                host.Frames(1);
                Assert.DoesNotContain(Panel.allPanels, p => p is TaskPanel);
                Assert.Equal(1, (Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy).isStart);
                ModuleManager.instance.RemoveAdditionalModule(typeof(TaskModule));
                TaskManager.instance.Clear();
                PlayerManager.instance.Clear();
            }
        }

        // As HollUI._OnClickNoticeWar (which no code calls) does: the module started, the panel asked.
        [Fact]
        public void Announcements_ask_the_server_show_the_table_and_jump_from_their_page()
        {
            using (GameHost host = _Start())
            {
                PlayerManager.instance.Init();
                AnnouncementManager.instance.Init();
                // HeroModule is registered so the announcement's action can open the hero panel.
                ModuleManager.instance.AddAdditionalModule(typeof(HeroModule));
                ModuleManager.instance.AddAdditionalModule(typeof(AnnouncementModule));
                Facade.Instance.SendNotification("SHOW_ANNOUNCEMENT_PANEL");
                host.Frames(2);
                Assert.NotNull(_Sent(host, "AnouncementCmd"));
                // The first page item shows the key [announce_1].
                Assert.Contains("[announce_1]", host.Show("GUI_AnnouncementPanel/page/item0"));

                // Reading opens the action description, and its goAction leads to the hero panel.
                host.Tap("GUI_AnnouncementPanel/page/item0/btnRead");
                host.Frames(1);
                host.Tap("GUI_AnnouncementActionDesc/goAction");
                host.Frames(2);
                Assert.Contains(Panel.allPanels, p => p is HeroPanel);
                ModuleManager.instance.RemoveAdditionalModule(typeof(AnnouncementModule));
                ModuleManager.instance.RemoveAdditionalModule(typeof(HeroModule));
                AnnouncementManager.instance.Clear();
                PlayerManager.instance.Clear();
            }
        }
    }
}
