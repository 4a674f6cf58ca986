/*
 * Runs real battles frame by frame on a GameHost. _LoggedIn gives each test a host past login,
 * with the player, tables, heroes and QTE set up, and removes DotaModule at the end even on
 * failure. _Data builds a MutualDotaData of heroes 2001 and 2002 against one wave of the same two
 * at a chosen level. _Fight starts DotaModule through VersionHelper.LoadFlightHero and steps
 * frames until the client sends a given command. Tests adjust levels, grades, waves or effects
 * before starting, or act during the fight. They then check the line sent to the host's server,
 * DotaProxy and MatchManager state, and the GUI objects. FrameTexts is a mediator that collects
 * each frame's floating texts for the damage check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Basic.Managers;
using Host;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The battle as the game starts it: DotaModule with a MutualDotaData, to the result sent and what shows on the reply.
    public class DotaTests
    {
        /// <summary>
        /// Clones the template hero and gives it fresh dynamic data at grade 1 and star 1, so that
        /// only the level differs between sides unless a test changes it.
        /// </summary>
        internal static HeroData _Hero(int tplID, int level)
        {
            HeroData hero = HeroManager.instance.GetHeroDataClone(tplID);
            hero.dynamicData = new HeroDynamicData() { tplID = tplID, grade = 1, star = 1, level = level };
            return hero;
        }

        /// <summary>
        /// One background, my two heroes against a single wave of the same two, no rewards and
        /// factor 1000, the value the win checks expect in is_win. Tests add waves or rewards to
        /// the returned object before starting.
        /// </summary>
        internal static MutualDotaData _Data(DotaType type, int myLevel, int oppLevel)
        {
            MutualDotaData data = new MutualDotaData();
            data.type = type;
            data.bgs = new[] { "3005" };
            data.dotaMyData = new List<HeroData> { _Hero(2001, myLevel), _Hero(2002, myLevel) };
            data.dotaOppData = new List<List<HeroData>> { new List<HeroData> { _Hero(2001, oppLevel), _Hero(2002, oppLevel) } };
            data.rewards = new List<MutualDotaData.DotaReward>();
            data.factor = 1000;
            return data;
        }

        // What the login leaves: the connection, the server chosen, the player, the hero tables; the battle is left at the end.
        internal static void _LoggedIn(Action<GameHost> test)
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                try
                {
                    _LogIn(host);
                    test(host);
                }
                finally
                {
                    // Runs even when the test fails, so the next test does not start with a battle
                    // still running.
                    ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
                }
            }
        }

        private static void _LogIn(GameHost host)
        {
            host.Start();
            host.Frames(2);
            // The offline sender is cleared before the connection, so that the commands the fight
            // sends appear in host.server.lines.
            ProtocolManager.instance.offlineSender = null;
            host.WaitForLoginConnection();
            AccountManager.instance.gameServer = new ServerList { serverNo = 1 };
            PlayerManager.instance.Init();
            TPLManager.instance.Init();
            HeroManager.instance.Init();
            QTEManager.Instance.Init();
            // Player 7 at level 30. Each reply gets a frame before the next so that its handler
            // runs in order.
            host.Server("13001", "{\"playerId\":7,\"playerLevel\":30}");
            host.Frames(1);
            host.Server("16000", "[]");
            host.Frames(1);
        }

        // Starts the fight (unless data is null: already started) and runs it until the client sends cmd.
        internal static string _Fight(GameHost host, MutualDotaData data, string cmd)
        {
            if (data != null)
            {
                // DotaModule is added only in LoadFlightHero's callback, once the fight's heroes
                // are loaded.
                VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data));
            }
            // Polls the server log once per frame for at most 30 * 100 = 3000 frames. Array.Find
            // below returns null if the command never came, and the caller's StartsWith then
            // fails.
            for (int i = 0; i < 30 * 100 && !Array.Exists(host.server.lines, l => l.Contains(cmd)); i++)
            {
                host.Frames(1);
            }
            return Array.Find(host.server.lines, l => l.Contains(cmd));
        }

        [Fact]
        public void A_pvp_fight_sends_the_winner_and_the_record_whose_statistics_show_the_damage_and_whose_replay_ends_the_same()
        {
            _LoggedIn(host =>
            {
                MutualDotaData data = _Data(DotaType.PVP, 30, 1);
                string line = _Fight(host, data, "Pvp_fight_resultCmd");
                // Level 30 against level 1 wins, so is_win is the factor 1000, and the record is
                // sent in fight_data.
                Assert.StartsWith("<- Pvp_fight_resultCmd {\"is_win\":1000,", line);
                Assert.Contains("\"fight_data\":", line);
                // The frame the fight ended on, to compare with the replay's.
                int frame = (Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy).process.frame;

                // the record panel as a fight's end shows it: its statistics give each hero's damage
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                // The record panel is fed the proxy's data, as at a fight's end, rather than
                // opened by a reply.
                Pool.GetUI<FightRecordPanel>("GUI_FightRecordPanel").UpdateContent(proxy.data);
                host.Frames(1);
                host.Tap("GUI_FightRecordPanel/btnStatistics");
                host.Frames(1);
                // Damage done by my first hero. It must be positive and shown verbatim as that
                // row's txtHurt.
                int hurt = proxy.myHeroes[0].dynamicData.other.hurtOther;
                Assert.True(hurt > 0);
                Assert.Equal(hurt.ToString(), GameObject.Find("GUI_DotaDataUI/phxMyHero/item0/txtHurt").GetComponent<UILabel>().text);

                // and its replay button plays the same fight again, to the same end
                host.Tap("GUI_FightRecordPanel/btnReplay");
                host.Frames(10);
                // The proxy is fetched again after the replay starts; it must report isReplay.
                Assert.True((Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy).isReplay);
                // Waits, for at most 3000 frames, for the replay's proxy to report game over.
                for (int i = 0; i < 30 * 100 && !(Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy).isGameOver; i++)
                {
                    host.Frames(1);
                }
                DotaProxy replay = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                Assert.True(replay.isWin);
                // The replay ends on the same frame as the original fight, so both runs play the
                // same frames.
                Assert.Equal(frame, MatchManager.instance.frame);
            });
        }

        [Fact]
        public void A_pvp_fight_lost_sends_a_result_that_is_not_the_win_factor()
        {
            _LoggedIn(host =>
            {
                // Levels are swapped to 1 against 30, so the result must not carry 1000 and the
                // proxy records a loss.
                string line = _Fight(host, _Data(DotaType.PVP, 1, 30), "Pvp_fight_resultCmd");
                Assert.DoesNotContain("\"is_win\":1000,", line);
                Assert.False((Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy).isWin);
            });
        }

        [Fact]
        public void A_copy_fight_drops_the_enemies_rewards_fires_my_super_from_its_button_and_sends_its_stars()
        {
            _LoggedIn(host =>
            {
                MutualDotaData data = _Data(DotaType.Normal, 30, 10);
                // The copy's turn id, which the reward command must carry.
                data.id = 101001;
                data.rewards.Add(new MutualDotaData.DotaReward { type = (byte)RewardType.Coin, count = 100 });
                data.rewards.Add(new MutualDotaData.DotaReward { type = (byte)RewardType.Item, item_id = 5, count = 1 });
                // Started without _Fight, so that the test can act during the fight before waiting
                // for the result.
                VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data));
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                Hero first = MatchManager.instance.myHeroes[0];
                // Waits, for at most 1800 frames, for my first hero's energy to fill.
                for (int i = 0; i < 30 * 60 && first.energy < first.maxEnergy; i++)
                {
                    host.Frames(1);
                }
                host.Frames(2);
                // the hero items are laid out last hero first
                host.Tap("GUI_DotaUI/heroes/phalanx/heroItem" + (MatchManager.instance.myHeroes.Count - 1) + "/mBtn");
                host.Frames(1);
                // Firing the super spends energy, so the hero is below full on the next frame.
                Assert.True(first.energy < first.maxEnergy);

                string line = null;
                for (int i = 0; i < 30 * 100 && line == null; i++)
                {
                    host.Frames(1);
                    line = Array.Find(host.server.lines, l => l.Contains("Get_copy_reward"));
                }
                Assert.StartsWith("<- Get_copy_rewardCmd {\"turn_id\":101001,\"star\":1002,", line);
                // All 100 coins of the reward are counted as picked once the enemies fall.
                Assert.Equal(100, proxy.pickupedCoin);
            });
        }

        [Fact]
        public void After_my_super_the_qte_roll_opens_the_qte_button_whose_clicks_hurt_every_enemy_by_the_damage_formula()
        {
            _LoggedIn(host =>
            {
                // The 14000 reply sets the QTE data, with usingQte 1, before the fight starts.
                host.Server("14000", "{\"qteIds\":\"AQ==\",\"usingQte\":1}");
                host.Frames(1);
                MutualDotaData data = _Data(DotaType.Normal, 30, 30);
                data.id = 101;
                // the weak front enemy falls first and drops its half of the coins; my supers wait until they are picked
                data.dotaOppData[0][0].dynamicData.level = 1;
                data.rewards.Add(new MutualDotaData.DotaReward { type = (byte)RewardType.Coin, count = 100 });
                VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data));
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                // A copy fight's QTE hurt is 300; the formula check below uses it.
                Assert.Equal(300, proxy.qteHurt);
                // Each frame, every hero with full energy that can act fires its super, but only
                // once some coin has been picked. The loop stops when the QTE panel opens, when
                // the game ends, or after 2700 frames.
                for (int i = 0; i < 30 * 90 && UIUtil.GetPanel<QtePanel>() == null && !proxy.isGameOver; i++)
                {
                    host.Frames(1);
                    foreach (Hero hero in MatchManager.instance.myHeroes)
                    {
                        if (hero.energy >= hero.maxEnergy && hero.CanDoSuperAction() && proxy.pickupedCoin > 0)
                        {
                            Facade.Instance.SendNotification("DOTA_SUPER_SKILL", hero);
                        }
                    }
                }
                Assert.NotNull(UIUtil.GetPanel<QtePanel>());
                Assert.True(MatchManager.instance.match.isQtePause);
                // the qte's pause counts no coin already picked again
                Assert.Equal(50, proxy.pickupedCoin);
                Assert.Equal("50", (Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator).dotaUI.txtCoin.text);
                host.Frames(2);
                // The living enemies and their health are saved after two more frames, before any
                // QTE tap.
                List<Hero> enemies = Hero.allHeros.FindAll(h => !h.isRealMine && h.health > 0);
                int[] before = enemies.ConvertAll(h => h.health).ToArray();
                // Three taps on the QTE button, one per frame.
                for (int i = 0; i < 3; i++)
                {
                    host.Tap("GUI_QtePanel/btnQte");
                    host.Frames(1);
                }
                host.Frames(30);
                for (int i = 0; i < enemies.Count; i++)
                {
                    // the QTE's hurt for a copy (300) through the damage formula against the enemy's defence
                    float defense = Mathf.Max(0, enemies[i].defense - MatchManager.instance.myHeroes[0].phyPen);
                    // For example, an effective defence of 60 gives 300 * (1 - 60 / 126.7) =
                    // 157.9, truncated to 157.
                    int hurt = (int)(300 * (1 - defense / (defense + 30 * 2 + 6.7f)));
                    // Both sides are clamped at 0, so an enemy the QTE kills compares as 0
                    // whatever its health went below.
                    Assert.Equal(System.Math.Max(0, before[i] - hurt), System.Math.Max(0, enemies[i].health));
                }
                Assert.False(MatchManager.instance.match.isQtePause);
            });
        }

        // The floating texts that the frames show, as the battle screen gets them.
        internal class FrameTexts : Mediator
        {
            /// <summary>
            /// Every floating text seen, in frame order, across the whole fight.
            /// </summary>
            public readonly List<FFloatText> texts = new List<FFloatText>();

            /// <summary>
            /// Registered under "FrameTexts", the name the test's finally block removes it by.
            /// </summary>
            public FrameTexts() : base("FrameTexts") { }

            public override IList<string> ListNotificationInterests()
            {
                // Only the per-frame fight data notification reaches this mediator.
                return new List<string> { "FIGHT_FRAME_DATA" };
            }

            public override void HandleNotification(INotification notification)
            {
                // The body is an FData. Only its FFloatText items are kept; the other frame items
                // are ignored.
                foreach (FDataItem item in (notification.Body as FData).data)
                {
                    if (item is FFloatText)
                    {
                        texts.Add(item as FFloatText);
                    }
                }
            }
        }

        [Fact]
        public void Every_hit_is_the_damage_formula_against_defence_doubled_on_a_crit_cut_by_armour_or_dodged()
        {
            _LoggedIn(host =>
            {
                FrameTexts frames = new FrameTexts();
                // Registered before the fight starts, so texts from its first frames are
                // collected.
                Facade.Instance.RegisterMediator(frames);
                MutualDotaData data = _Data(DotaType.PVP, 30, 30);
                // One hero per side, so every hit on the enemy comes from my single hero.
                data.dotaMyData.RemoveAt(1);
                data.dotaOppData[0].RemoveAt(1);
                // the enemy's grade 2 passive gives it 60 dodge; a rate armour halves what hurts it
                data.dotaOppData[0][0].dynamicData.grade = 2;
                try
                {
                    // the fight's random bytes from a fixed seed, which gives crits and dodges
                    UnityEngine.Random.InitState(0);
                    // Added directly rather than through LoadFlightHero, so the enemy hero exists
                    // right away to receive the armour.
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero opp = Hero.allHeros.Find(h => !h.isRealMine);
                    // The armour is attached to the enemy and given its rate and owner before any
                    // frame runs.
                    RateArmor armor = opp.AddEffect<RateArmor>();
                    armor.rate = 0.5f;
                    armor.actor = opp;
                    // Null data tells _Fight the fight is already running; it only steps frames
                    // until the PvP result is sent.
                    _Fight(host, null, "Pvp_fight_resultCmd");
                }
                finally
                {
                    // Removed even if the fight fails, so a later test's frames are not collected
                    // here.
                    Facade.Instance.RemoveMediator("FrameTexts");
                }
                Hero mine = Hero.allHeros.Find(h => h.isRealMine);
                Hero target = Hero.allHeros.Find(h => !h.isRealMine);
                float defense = Mathf.Max(0, target.defense - mine.phyPen);
                // A normal hit is attack times the defence factor, and a super multiplies that by
                // 2.5. For example, attack 200 and effective defence 60 give 105 and 263.
                int normal = (int)(mine.attack * (1 - defense / (defense + 30 * 2 + 6.7f)));
                int super = (int)(mine.attack * (1 - defense / (defense + 30 * 2 + 6.7f)) * 2.5f);
                List<FFloatText> hits = frames.texts.FindAll(t => t.hero == target && (t.ftType == FloatTextType.HealthDelta || t.ftType == FloatTextType.CritHealthDelta));
                Assert.NotEmpty(hits);
                foreach (FFloatText hit in hits)
                {
                    int factor = hit.ftType == FloatTextType.CritHealthDelta ? 2 : 1;
                    // Damage texts carry negative values. Each hit must equal a normal or super
                    // hit, doubled on a crit and then halved by the armour. For example, a normal
                    // crit of 105 gives (int)(105 * 2 * 0.5) = 105.
                    Assert.Contains(-hit.intContent, new[] { (int)(normal * factor * 0.5f), (int)(super * factor * 0.5f) });
                }
                // The fixed seed must produce at least one crit among the hits and at least one
                // dodge text on the target.
                Assert.Contains(hits, t => t.ftType == FloatTextType.CritHealthDelta);
                Assert.Contains(frames.texts, t => t.hero == target && t.content == "floating_text_dodge");
            });
        }

        [Fact]
        public void A_passive_spawns_its_effect_only_at_its_grade()
        {
            _LoggedIn(host =>
            {
                MutualDotaData data = _Data(DotaType.PVP, 30, 30);
                data.dotaOppData[0][0].dynamicData.grade = 2;
                // The fight is started directly, with two frames for the passives to apply.
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                host.Frames(2);
                Hero mine = MatchManager.instance.myHeroes.Find(h => h.dynamicData.tplID == 2001);
                Hero opp = Hero.allHeros.Find(h => !h.isRealMine && h.dynamicData.tplID == 2001);
                // My grade-1 hero 2001 has no dodge, while the grade-2 enemy of the same template
                // has 60. The enemy has no SpawnHeroPropertyEffect component.
                Assert.Equal(0, mine.dodge);
                Assert.Equal(60, opp.dodge);
                Assert.Null(opp.GetComponent<SpawnHeroPropertyEffect>());
            });
        }

        [Fact]
        public void A_bolt_flies_to_its_target_whose_stun_stops_it_until_the_stun_ends()
        {
            _LoggedIn(host =>
            {
                // my mage at grade 2 opens with its bolt, a projectile that stuns
                MutualDotaData data = _Data(DotaType.PVP, 30, 30);
                // Removing 2001 leaves hero 2002 as my only hero, the mage, raised to grade 2. The
                // enemy is cut to hero 2001 alone.
                data.dotaMyData.RemoveAt(0);
                data.dotaMyData[0].dynamicData.grade = 2;
                data.dotaOppData[0].RemoveAt(1);
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                Hero opp = Hero.allHeros.Find(h => !h.isRealMine);
                List<float> flight = new List<float>();
                // Each frame, the x position of every flying Ejection under the match is recorded,
                // until the enemy gets Stunned or 300 frames pass.
                for (int i = 0; i < 30 * 10 && opp.GetComponent<Stunned>() == null; i++)
                {
                    host.Frames(1);
                    MatchManager.instance.match.matchObject.GetComponentsInChildren<Ejection>().ForEach(e => flight.Add(e.matchObject.position.x));
                }
                // More than five samples, moving to larger x, ending within 0.5 of the enemy.
                Assert.True(flight.Count > 5);
                Assert.True(flight[0] < flight[flight.Count - 1]);
                Assert.True(Mathf.Abs(flight[flight.Count - 1] - opp.position.x) < 0.5f);

                // stunned, it neither walks nor acts, until the stun's 3 s are over
                host.Frames(1);
                Vector3 at = opp.position;
                int frames = 0;
                // Counts the frames the Stunned component stays on. During each one the enemy must
                // be frozen, idle and unmoved.
                for (; frames < 30 * 10 && opp.GetComponent<Stunned>() != null; frames++)
                {
                    Assert.Equal(HeroState.Freeze, opp.state);
                    Assert.Null(opp.mAction);
                    Assert.Equal(at, opp.position);
                    host.Frames(1);
                }
                // At 30 frames a second the 3 s stun is about 90 frames, hence the 85 to 95
                // window.
                Assert.InRange(frames, 85, 95);
                Assert.NotEqual(HeroState.Freeze, opp.state);
                // After the stun the enemy must start an action again within 150 frames.
                for (int i = 0; i < 30 * 5 && opp.mAction == null; i++)
                {
                    host.Frames(1);
                }
                Assert.NotNull(opp.mAction);
            });
        }

        [Fact]
        public void An_expedition_fight_sends_my_heroes_kept_with_their_health_and_the_enemies_lost()
        {
            _LoggedIn(host =>
            {
                // the expedition's module and data
                ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
                // The expedition's 26000 reply at difficulty 2 is handled before the fight.
                host.Server("26000", "{\"difficulty\":2}");
                host.Frames(1);
                MutualDotaData data = _Data(DotaType.Expedition, 30, 1);
                string line = _Fight(host, data, "ExpeditionFightResultCmd");
                // A win at level 30 against level 1 sends fightResult 1000 with my heroes,
                // starting with 2001.
                Assert.StartsWith("<- ExpeditionFightResultCmd {\"fightResult\":1000,\"winPlayerList\":[{\"heroTplId\":2001,", line);
                Hero first = MatchManager.instance.myHeroes[0];
                // Each kept hero's health, energy and maximum health must match MatchManager's
                // hero at the fight's end.
                Assert.Contains("\"heroHp\":" + first.health + ",\"heroMp\":" + first.energy + ",\"heroMaxHp\":" + first.maxHealth + "}", line);
                // Both enemy templates are listed as lost, in wave order.
                Assert.Contains("\"lostPlayerList\":[{\"heroTplId\":2001},{\"heroTplId\":2002}]", line);
                // _LoggedIn removes only DotaModule, so the expedition module is removed here.
                ModuleManager.instance.RemoveAdditionalModule(typeof(ExpeditionModule));
            });
        }

        [Fact]
        public void An_activity_fight_lost_sends_a_result_that_is_not_the_win_factor_and_the_reply_opens_the_fail_panel()
        {
            _LoggedIn(host =>
            {
                // Level 1 against 30 loses the activity fight.
                MutualDotaData data = _Data(DotaType.Activity, 1, 30);
                string line = _Fight(host, data, "Copy_active_fight_overCmd");
                Assert.StartsWith("<- Copy_active_fight_overCmd {\"fight_result\":", line);
                Assert.DoesNotContain("\"fight_result\":1000,", line);
                // The empty 27003 reply is what opens the fail panel.
                host.Server("27003", "{}");
                host.Frames(1);
                Assert.NotNull(GameObject.Find("GUI_CopyFail"));
            });
        }

        [Fact]
        public void Pause_stops_the_clock_go_on_resumes_it_and_leaving_a_copy_sends_it_lost()
        {
            _LoggedIn(host =>
            {
                MutualDotaData data = _Data(DotaType.Normal, 30, 30);
                data.id = 101001;
                VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data));
                // Thirty frames into the fight, pause sets the time scale to 0 at once.
                host.Frames(30);
                host.Tap("GUI_DotaUI/pause/btnStop");
                Assert.Equal(0f, Time.timeScale);
                host.Tap("GUI_DotaPause/m_btnKeepOn");
                host.Frames(1);
                // Go on restores a time scale of 1 after one frame.
                Assert.Equal(1f, Time.timeScale);

                host.Tap("GUI_DotaUI/pause/btnStop");
                host.Tap("GUI_DotaPause/m_btnExit");
                host.Frames(1);
                // Exit removes the battle module within a frame.
                Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(DotaModule)));
                // Polls for up to 2 s of wall time without stepping frames, since the result is
                // expected to be sent as part of leaving.
                DateTime end = DateTime.Now.AddSeconds(2);
                string line = null;
                while (line == null && DateTime.Now < end)
                {
                    line = Array.Find(host.server.lines, l => l.StartsWith("<- Get_copy_rewardCmd "));
                }
                Assert.StartsWith("<- Get_copy_rewardCmd {\"turn_id\":101001,\"star\":", line);
                // Leaving counts as lost, so the stars sent are not 1000.
                Assert.DoesNotContain("\"star\":1000,", line);
            });
        }

        [Fact]
        public void A_cleared_wave_shows_the_go_on_tip_whose_tap_brings_the_next_wave()
        {
            _LoggedIn(host =>
            {
                MutualDotaData data = _Data(DotaType.Normal, 30, 1);
                data.id = 101001;
                // A second wave of one level-1 hero 2002 follows the first.
                data.dotaOppData.Add(new List<HeroData> { _Hero(2002, 1) });
                VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data));
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                GameObject tip = (Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator).dotaUI.goNextTip.gameObject;
                // Waits, for at most 2700 frames, for the go-on tip to show.
                for (int i = 0; i < 30 * 90 && !tip.activeSelf; i++)
                {
                    host.Frames(1);
                }
                // The first wave is over, but the order stays 0 until the tip is tapped.
                Assert.True(proxy.isCurrentOrderOver);
                Assert.Equal(0, proxy.order);
                host.Tap("GUI_DotaUI/goNextTip");
                // After the tap the order moves to 1 within 900 frames, and the only living enemy
                // is 2002.
                for (int i = 0; i < 30 * 30 && proxy.order == 0; i++)
                {
                    host.Frames(1);
                }
                Assert.Equal(1, proxy.order);
                List<Hero> enemies = Hero.allHeros.FindAll(h => !h.isRealMine && h.state != HeroState.Die);
                Assert.Single(enemies);
                Assert.Equal(2002, enemies[0].dynamicData.tplID);
            });
        }
    

        [Fact]
        public void A_guild_attack_from_the_fight_panel_plays_its_rounds_sends_their_results_and_opens_the_reward_on_the_reply()
        {
            _LoggedIn(host =>
            {
                // Both heroes at level 30, as the guild formation and the reward's level label
                // need.
                host.Server("Update_heroCmd", "[{\"player_id\":7,\"pet_id\":2001,\"tone\":1,\"star_level\":1,\"level\":30,\"exprience\":0},"
                    + "{\"player_id\":7,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":30,\"exprience\":0}]");
                // GuildManager is initialised here and cleared in the finally block, since
                // _LoggedIn does not set it up.
                GuildManager.instance.Init();
                try
                {
                    // Guild 5 with 2 attacks left; GuildModule then opens the guild main view.
                    host.Server("30000", "{\"guildId\":5,\"guildName\":\"Oaks\",\"office\":1,\"atkTimes\":2}");
                    ModuleManager.instance.AddAdditionalModule(typeof(GuildModule));
                    host.Frames(3);
                    host.Tap("GUI_GuildMainView/guildFightBtn");
                    host.Frames(2);
                    // Two enemies: player 78 with no teams, and player 77 with two teams of one
                    // hero each at 50 health.
                    host.Server("30030", "{\"type\":3,\"enemyPlayerInfo\":[{\"type\":3,\"enemyPlayerInfo\":[{\"playerId\":78,\"nickname\":\"Bare\",\"canFight\":2,\"teams\":[]},{\"playerId\":77,\"nickname\":\"Foe\",\"canFight\":2,"
                        + "\"teams\":[{\"teamId\":1,\"heros\":[{\"cfg_id\":2001,\"hp\":50}]},{\"teamId\":2,\"heros\":[{\"cfg_id\":2002,\"hp\":50}]}]}]}]}");
                    host.Frames(2);
                    // Panel_1's attack opens player 77, as the two rounds sent below show. The
                    // empty 30031 reply opens the formation.
                    host.Tap("GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_1/offeniveBtn");
                    host.Server("30031", "{}");
                    host.Frames(10);
                    // the first round's hero, then the second round's
                    host.Tap("GUI_GuildAttackFormationPanel/firstPhalanx/item0");
                    host.Frames(10);
                    // item1 of phalanxBtn switches the formation to round 2 before its hero is
                    // picked.
                    host.Tap("GUI_GuildAttackFormationPanel/phalanxBtn/item1");
                    host.Frames(10);
                    host.Tap("GUI_GuildAttackFormationPanel/thirdPhalanx/item0");
                    host.Frames(10);
                    host.Tap("GUI_GuildAttackFormationPanel/btnFight");
                    int read = 0;
                    Assert.Contains("\"rounds\":[{\"round\":1,\"heroIds\":[2001]},{\"round\":2,\"heroIds\":[2002]}]", host.NextSent(ref read, "Guild_fight_cmd"));
                    // the rounds are fought one after the other, the reward panel counting down between them
                    host.Server("30035", "{\"factor\":1000,\"rounds\":[{\"round\":1,\"opp_heroes\":[{\"hero_id\":2001,\"hero_grade\":1,\"hero_star\":1,\"hero_lv\":1}]},"
                        + "{\"round\":2,\"opp_heroes\":[{\"hero_id\":2002,\"hero_grade\":1,\"hero_star\":1,\"hero_lv\":1}]}]}");
                    string line = null;
                    // Waits, for at most 3000 frames, for the over command that follows the last
                    // round.
                    for (int i = 0; i < 30 * 100 && line == null; i++)
                    {
                        host.Frames(1);
                        line = Array.Find(host.server.lines, l => l.StartsWith("<- GuildFightOverCmd "));
                    }
                    Assert.StartsWith("<- GuildFightOverCmd {\"items\":[{\"round\":1,\"fightResult\":1000,\"winPlayerList\":[{\"heroTplId\":2001,", line);
                    Assert.Contains("{\"round\":2,\"fightResult\":1000,\"winPlayerList\":[{\"heroTplId\":2002,", line);
                    // The frame sent is the one MatchManager ended on.
                    Assert.Contains("\"frame\":" + MatchManager.instance.frame + ",", line);
                    // The 30032 reply carries the resources won, which the reward panel shows
                    // after the battle is left.
                    host.Server("30032", "{\"resourcePoints\":30}");
                    host.Frames(60);
                    // A victory image, level 30 on the first hero row, and no hint panel.
                    Assert.True(GameObject.Find("GUI_CopyReward/imgVictory").activeSelf);
                    Assert.Equal("30", GameObject.Find("GUI_CopyReward/phalanxHero/item0/txtLv").GetComponent<UILabel>().text);
                    Assert.Null(GameObject.Find("GUI_Hint"));
                    // leaving the battle shows the guild's resources won
                    host.Tap("GUI_CopyReward/btnExpeditionNext");
                    host.Frames(30);
                    Assert.Equal("30", GameObject.Find("GUI_GuildFightRewardPanel/resourcePointsLabel").GetComponent<UILabel>().text);
                    Assert.True(GameObject.Find("GUI_GuildFightRewardPanel/goLight").activeSelf);

                    // an enemy with no team left: his attack formation opens on my first team, and a reply with no rounds ends the fight cleanly
                    host.Tap("GUI_GuildFightRewardPanel/btnOK");
                    host.Frames(10);
                    // Cleared so that only exceptions from the no-team attack below are counted.
                    EngineLoop.lastException = null;
                    host.Tap("GUI_GuildFightPanel/GH/GuildFightPanelPages/Draggable/common/Panel_2/offeniveBtn");
                    host.Server("30031", "{}");
                    host.Frames(10);
                    Assert.Null(EngineLoop.lastException);
                    // The formation's team label must equal the text for key guild_team_1.
                    Assert.Equal(OTManager.Get("guild_team_1"), GameObject.Find("GUI_GuildAttackFormationPanel/txtTeamNum").GetComponent<UILabel>().text);
                    host.Tap("GUI_GuildAttackFormationPanel/btnFight");
                    Assert.StartsWith("<- Guild_fight_cmd {\"playerId\":78,\"rounds\":[{\"round\":1,\"heroIds\":[2001]}", host.NextSent(ref read, "Guild_fight_cmd"));
                    // A reply with no rounds must end without an exception and without leaving
                    // DotaModule.
                    host.Server("30035", "{\"factor\":1000,\"rounds\":[]}");
                    host.Frames(5);
                    Assert.Null(EngineLoop.lastException);
                    Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(DotaModule)));
                }
                finally
                {
                    // Removes every module this test added, even on failure, before _LoggedIn
                    // removes DotaModule again.
                    ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
                    ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
                    ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
                    GuildManager.instance.Clear();
                }
            });
        }
    

        /// <summary>
        /// Collects the label text of each direct child of the hero whose name starts with
        /// "FloatText_".
        /// </summary>
        private static List<string> _FloatTexts(Transform hero)
        {
            List<string> texts = new List<string>();
            for (int i = 0; i < hero.childCount; i++)
            {
                if (hero.GetChild(i).name.StartsWith("FloatText_"))
                {
                    texts.Add(hero.GetChild(i).GetComponent<UILabel>().text);
                }
            }
            return texts;
        }

        [Fact]
        public void The_screen_s_bars_follow_my_hero_hits_float_the_counter_counts_the_waves_and_auto_goes_on_alone()
        {
            _LoggedIn(host =>
            {
                // An activity fight with a second wave of one level-1 hero 2002, so the counter
                // reads 1/2.
                MutualDotaData data = _Data(DotaType.Activity, 30, 1);
                data.dotaOppData.Add(new List<HeroData> { _Hero(2002, 1) });
                VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data));
                DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                host.Frames(2);
                Assert.Equal("1/2", GameObject.Find("GUI_DotaUI/round/turnCount").GetComponent<UILabel>().text);
                // myHeroes' last hero is shown as heroItem0.
                Hero last = MatchManager.instance.myHeroes[MatchManager.instance.myHeroes.Count - 1];
                // Waits, for at most 900 frames, for the last hero's energy to rise above 0, then
                // 15 more frames for the bars to slide.
                for (int i = 0; i < 30 * 30 && last.energy == 0; i++)
                {
                    host.Frames(1);
                }
                host.Frames(15);
                Transform item = GameObject.Find("GUI_DotaUI/heroes/phalanx/heroItem0").transform;
                // The health bar matches the health ratio to 2 decimals.
                Assert.Equal((float)last.health / last.maxHealth, item.Find("barHealth").GetComponent<UISlider>().value, 2);
                // the energy bar slides to the energy gained (0.3 s), lagging behind each new gain
                Assert.InRange(item.Find("barEnergy").GetComponent<UISlider>().value, 0.01f, (float)last.energy / last.maxEnergy);
                // the hits float over the drawn heroes as their health lost
                Assert.Contains(Hero.allHeros, h => _FloatTexts(DisplayManager.instance.GetHero(h).transform).Exists(t => t.StartsWith("-")));

                // Auto must set the proxy's isAuto. The next wave then starts with no tap on the
                // go-on tip, for at most 2700 frames.
                host.Tap("GUI_DotaUI/auto/btnAuto");
                Assert.True(proxy.isAuto);
                for (int i = 0; i < 30 * 90 && proxy.order == 0; i++)
                {
                    host.Frames(1);
                }
                host.Frames(10);
                // The counter reads 2/2 once the second wave has started.
                Assert.Equal("2/2", (Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator).dotaUI.turnCount.text);
            });
        }
    }
}
