/*
 * Starts fights through ModuleManager with edited MutualDotaData, runs them frame by frame through
 * the host that DotaTests._LoggedIn passes in, and checks skill and passive effects on the heroes'
 * state, components, positions and floating texts. Each test first changes hero grade, level or
 * roster, then adds the DotaModule. It then loops on host.Frames(1) under a frame cap until an
 * effect component, action or hit shows up, asserting along the way. Damage and heal amounts come
 * from the FFloatText list gathered by a DotaTests.FrameTexts mediator, sliced from the count
 * taken before a frame so only that frame's texts are checked. Attacks are traced through the
 * static HeroAction.beforeAnyAttack event. Caps and expected durations count 30 frames to a
 * second, and the mediator and event handler are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Hero effects in fights from the start, on the grade 3 skills and passives that the hero prefabs ship.
    public class EffectTests
    {
        /// <summary>
        /// Looks the proxy up on the facade each time it is read; the as cast gives null if the
        /// registered proxy is not a DotaProxy.
        /// </summary>
        private static DotaProxy _Proxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }

        /// <summary>
        /// Keys on isRealMine rather than isMine, so a hero that a persuasion moves to the other
        /// side is still found on its real side.
        /// </summary>
        private static Hero _Find(bool mine, int tplID)
        {
            // List.Find returns the first match in allHeros, or null when no hero has this side
            // and template id.
            return Hero.allHeros.Find(h => h.isRealMine == mine && h.dynamicData.tplID == tplID);
        }

        [Fact]
        public void A_cure_heals_a_hurt_friend_and_vampire_gives_the_attacker_its_share_of_each_blow()
        {
            // Every test body runs inside _LoggedIn; its host argument is what advances frames and
            // taps UI paths.
            DotaTests._LoggedIn(host =>
            {
                // at grade 3 my swordsman drinks what it takes (vampire 160), my mage cures the sickest friend
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                // The grades are set on the data before the module is added with it, so the fight
                // starts with the swordsman and mage at grade 3.
                data.dotaMyData.ForEach(h => h.dynamicData.grade = 3);
                DotaTests.FrameTexts frames = new DotaTests.FrameTexts();
                // The collector is registered before the fight starts so it catches texts from the
                // first frame.
                Facade.Instance.RegisterMediator(frames);
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero sword = _Find(true, 2001);
                    Hero mage = _Find(true, 2002);
                    HeroAction heal = mage.actions.Find(a => a.gameObject.name == "Heal");
                    bool cured = false, drank = false;
                    // The loop is capped at 90 seconds of frames and stops early once both effects
                    // are seen or the game is over.
                    for (int i = 0; i < 30 * 90 && !(cured && drank) && !_Proxy.isGameOver; i++)
                    {
                        List<Hero> mine = MatchManager.instance.myHeroes;
                        // Health is snapshotted per frame in the order of myHeroes, so index k in
                        // before matches mine.IndexOf below.
                        int[] before = mine.ConvertAll(h => h.health).ToArray();
                        int seen = frames.texts.Count;
                        host.Frames(1);
                        // Only the texts added during this one frame are checked.
                        List<FFloatText> now = frames.texts.GetRange(seen, frames.texts.Count - seen);
                        foreach (FFloatText add in now.FindAll(t => t.ftType == FloatTextType.Add))
                        {
                            // An Add text on the swordsman counts as a drink when, in the same
                            // frame, some enemy lost exactly twice that amount: a blow of -100
                            // gives 100 * 160 / 320 = 50. That text then skips the cure check.
                            if (add.hero == sword && now.Exists(t => !t.hero.isRealMine && t.intContent < 0 && -t.intContent * 160 / 320 == add.intContent))
                            {
                                drank = true;
                                continue;
                            }
                            // Every other Add text must equal the cure formula, rounded up:
                            // levelIndex 2, magic 40 and cure 20 give (100 + 20 + 40 * 0.5) * 1.2
                            // = 168.
                            int cure = Mathf.CeilToInt(((100 + 10 * heal.levelIndex) + mage.magic * 5000 * 0.0001f) * (mage.cure * 0.01f + 1f));
                            Assert.Equal(cure, add.intContent);
                            int k = mine.IndexOf(add.hero);
                            // The cure only counts if the friend was below its max health before
                            // the frame and has more health after it.
                            cured |= before[k] < add.hero.maxHealth && add.hero.health > before[k];
                        }
                    }
                    Assert.True(drank);
                    Assert.True(cured);
                }
                finally
                {
                    // Sits in finally so the collector is removed even when an assertion throws.
                    Facade.Instance.RemoveMediator("FrameTexts");
                }
            });
        }

        [Fact]
        public void Silence_lets_a_hero_attack_but_cast_no_skill_until_it_ends_and_an_armour_against_it_refuses_it()
        {
            DotaTests._LoggedIn(host =>
            {
                // my grade 3 mage silences every enemy; the grade 3 swordsman's armour refuses it, the grade 2 mage's bolt waits
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                // Only the mage at index 1 of my roster is raised; both enemy heroes are set below
                // so the armour and the cast can be told apart.
                data.dotaMyData[1].dynamicData.grade = 3;
                data.dotaOppData[0][0].dynamicData.grade = 3;
                data.dotaOppData[0][1].dynamicData.grade = 2;
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                Hero mage = _Find(false, 2002);
                Hero sword = _Find(false, 2001);
                // Waits for the enemy mage to be silenced, asserting every frame that the grade 3
                // enemy swordsman never carries Silenced.
                for (int i = 0; i < 30 * 30 && mage.GetComponent<Silenced>() == null; i++)
                {
                    host.Frames(1);
                    Assert.Null(sword.GetComponent<Silenced>());
                }
                // One more frame passes before the checks, so they start with the silence in
                // effect.
                host.Frames(1);
                bool attacked = false;
                for (int i = 0; i < 30 * 10 && mage.GetComponent<Silenced>() != null; i++)
                {
                    // While silenced, whatever action the mage runs must not be one that silence
                    // can block; any action at all still counts as an attack.
                    Assert.False(mage.mAction != null && mage.mAction.canBeSilended);
                    attacked |= mage.mAction != null;
                    host.Frames(1);
                }
                Assert.True(attacked);
                // The loop only ends before its 10 second cap if Silenced is gone, so this checks
                // that the silence ran out.
                Assert.Null(mage.GetComponent<Silenced>());
                // After the silence, waits up to 5 seconds for the first action that silence could
                // block; the assert below checks that it is the bolt.
                for (int i = 0; i < 30 * 5 && !(mage.mAction != null && mage.mAction.canBeSilended); i++)
                {
                    host.Frames(1);
                }
                Assert.Equal("Bolt", mage.mAction.gameObject.name);
            });
        }

        [Fact]
        public void A_summon_on_a_fallen_friend_brings_a_new_hero_who_fights_on_my_side()
        {
            DotaTests._LoggedIn(host =>
            {
                // my weak swordsman falls; my grade 3 mage summons a swordsman on its body
                MutualDotaData data = DotaTests._Data(DotaType.Normal, 30, 30);
                data.id = 101001;
                // Level 1 makes my swordsman weak enough to fall, which gives the mage a body to
                // summon on.
                data.dotaMyData[0].dynamicData.level = 1;
                data.dotaMyData[1].dynamicData.grade = 3;
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                Hero summoned = null;
                for (int i = 0; i < 30 * 60 && summoned == null; i++)
                {
                    host.Frames(1);
                    // The summoned hero is recognised by its Summoned component, not by its
                    // template id.
                    summoned = Hero.allHeros.Find(h => h.GetComponent<Summoned>() != null);
                }
                Assert.NotNull(summoned);
                Assert.True(summoned.isRealMine);
                // Being on my side is checked twice: the isRealMine flag, and the parent of its
                // match object being my team's object.
                Assert.Same(MatchManager.instance.myTeamMO, summoned.matchObject.parent);
                // hurtOther rising above 0 shows that the summoned hero has dealt damage to
                // others.
                for (int i = 0; i < 30 * 30 && summoned.dynamicData.other.hurtOther == 0; i++)
                {
                    host.Frames(1);
                }
                Assert.True(summoned.dynamicData.other.hurtOther > 0);
                Assert.NotNull(DisplayManager.instance.GetHero(summoned));
                // leaving the fight from the pause takes the summoned hero off with it
                host.Tap("GUI_DotaUI/pause/btnStop");
                // Stop opens the pause panel; its exit button must remove the fight module and
                // leave the summoned hero dead.
                host.Tap("GUI_DotaPause/m_btnExit");
                Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(DotaModule)));
                Assert.Equal(HeroState.Die, summoned.state);
            });
        }

        [Fact]
        public void An_aura_raises_its_friends_attack_into_the_next_wave_and_ends_with_its_holder()
        {
            DotaTests._LoggedIn(host =>
            {
                // my grade 3 swordsman's aura gives its friends 50 attack; the second wave kills it
                MutualDotaData data = DotaTests._Data(DotaType.Normal, 30, 1);
                data.id = 101001;
                data.dotaMyData[0].dynamicData.grade = 3;
                data.dotaOppData.Add(new List<HeroData> { DotaTests._Hero(2001, 30), DotaTests._Hero(2002, 30) });
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                // Two frames let the aura take hold before attack is compared with base attack.
                host.Frames(2);
                Hero sword = _Find(true, 2001);
                Hero mage = _Find(true, 2002);
                // The bonus of 50 goes to the friend; the holder's own attack and every enemy's
                // attack stay at base.
                Assert.Equal(mage.baseData.attack + 50, mage.attack);
                Assert.Equal(sword.baseData.attack, sword.attack);
                Hero.allHeros.FindAll(h => !h.isRealMine).ForEach(h => Assert.Equal(h.baseData.attack, h.attack));

                // The next wave tip is read from the DotaUI of the registered DotaMediator; the
                // first wave is won once it shows.
                GameObject tip = (Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator).dotaUI.goNextTip.gameObject;
                for (int i = 0; i < 30 * 90 && !tip.activeSelf; i++)
                {
                    host.Frames(1);
                }
                host.Tap("GUI_DotaUI/goNextTip");
                // The proxy's order moves from 0 to 1 when the second wave starts; the loop waits
                // for that.
                for (int i = 0; i < 30 * 30 && _Proxy.order == 0; i++)
                {
                    host.Frames(1);
                }
                Assert.Equal(1, _Proxy.order);
                // The aura still holds in the new wave.
                Assert.Equal(mage.baseData.attack + 50, mage.attack);
                for (int i = 0; i < 30 * 90 && sword.state != HeroState.Die; i++)
                {
                    host.Frames(1);
                }
                Assert.Equal(HeroState.Die, sword.state);
                // Once the holder is dead the friend's attack is back to base, so the aura ends
                // with its holder.
                Assert.Equal(mage.baseData.attack, mage.attack);
            });
        }

        [Fact]
        public void A_persuaded_enemy_fights_its_own_side_and_lends_its_attack_until_the_persuasion_ends()
        {
            DotaTests._LoggedIn(host =>
            {
                // my grade 4 mage persuades the nearest enemy and steals 50 of its attack for 3 s
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                data.dotaMyData[1].dynamicData.grade = 4;
                List<Hero[]> blows = new List<Hero[]>();
                // Records one attacker and target pair for every target of every attack, just
                // before the attack happens.
                HeroAction.HeroActionDetailedEventHandler watch = (a, targets, action) => targets.ForEach(t => blows.Add(new[] { a, t }));
                // The event is static, so the handler is removed in finally so that it cannot keep
                // recording outside this test.
                HeroAction.beforeAnyAttack += watch;
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero charmed = null;
                    for (int i = 0; i < 30 * 30 && charmed == null; i++)
                    {
                        host.Frames(1);
                        charmed = Hero.allHeros.Find(h => h.GetComponent<Persuaded>() != null);
                    }
                    Assert.False(charmed.isRealMine);
                    // A persuaded hero keeps isRealMine false but has isMine true, so the two
                    // flags tell its real side from its current side.
                    Assert.True(charmed.isMine);
                    Hero mage = _Find(true, 2002);
                    // 50 attack moves from the persuaded enemy to the mage, one side losing it and
                    // the other gaining it.
                    Assert.Equal(charmed.baseData.attack - 50, charmed.attack);
                    Assert.Equal(mage.baseData.attack + 50, mage.attack);
                    // while persuaded it fights for me, then goes back to its side
                    blows.Clear();
                    int frames = 0;
                    for (; frames < 30 * 10 && charmed.GetComponent<Persuaded>() != null; frames++)
                    {
                        host.Frames(1);
                    }
                    // The persuasion should last about 3 seconds: 85 to 95 frames at 30 a second.
                    Assert.InRange(frames, 85, 95);
                    List<Hero[]> its = blows.FindAll(b => b[0] == charmed);
                    Assert.NotEmpty(its);
                    // Each blow it struck while persuaded was aimed at a hero that is not really
                    // mine.
                    Assert.All(its, b => Assert.False(b[1].isRealMine));
                    Assert.False(charmed.isMine);
                    Assert.Equal(charmed.baseData.attack, charmed.attack);
                    Assert.Equal(mage.baseData.attack, mage.attack);
                    blows.Clear();
                    // After the persuasion ends, waits for its next blow, which must land on one
                    // of my real heroes.
                    for (int i = 0; i < 30 * 10 && !blows.Exists(b => b[0] == charmed); i++)
                    {
                        host.Frames(1);
                    }
                    Assert.True(blows.Find(b => b[0] == charmed)[1].isRealMine);
                }
                finally
                {
                    HeroAction.beforeAnyAttack -= watch;
                }
            });
        }

        [Fact]
        public void A_falling_hero_sets_its_enemies_burning_before_it_dies_and_a_friend_revives_it()
        {
            DotaTests._LoggedIn(host =>
            {
                // my weak grade 4 swordsman casts its blaze (20 a tick every 0.5 s for 2 s) as it falls; my grade 4 mage revives it
                MutualDotaData data = DotaTests._Data(DotaType.Normal, 30, 30);
                data.id = 101001;
                // Level 1 makes my swordsman fall early, and grade 4 on both heroes gives the
                // swordsman the blaze and the mage the revive.
                data.dotaMyData[0].dynamicData.level = 1;
                data.dotaMyData.ForEach(h => h.dynamicData.grade = 4);
                DotaTests.FrameTexts frames = new DotaTests.FrameTexts();
                Facade.Instance.RegisterMediator(frames);
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero sword = _Find(true, 2001);
                    List<Hero> enemies = Hero.allHeros.FindAll(h => !h.isRealMine);
                    // The wait ends when any enemy carries OnFire; by then the swordsman must
                    // already be dead and in its funeral.
                    for (int i = 0; i < 30 * 60 && !enemies.Exists(h => h.GetComponent<OnFire>() != null); i++)
                    {
                        host.Frames(1);
                    }
                    Assert.Equal(HeroState.Die, sword.state);
                    Assert.True(sword.isFuneraling);
                    // a burn tick: 20 lost in a frame beyond the hits shown
                    List<int>[] ticks = { new List<int>(), new List<int>() };
                    for (int i = 0; i < 30 * 3; i++)
                    {
                        int[] before = enemies.ConvertAll(h => h.health).ToArray();
                        int seen = frames.texts.Count;
                        host.Frames(1);
                        for (int k = 0; k < 2; k++)
                        {
                            int burn = before[k] - enemies[k].health;
                            // Health lost this frame minus the hits shown as texts (intContent is
                            // negative, so adding it subtracts): lost 70 with a shown -50 leaves
                            // 20, a burn tick.
                            frames.texts.GetRange(seen, frames.texts.Count - seen).FindAll(t => t.hero == enemies[k] && t.intContent < 0).ForEach(t => burn += t.intContent);
                            if (burn == 20)
                            {
                                ticks[k].Add(i);
                            }
                        }
                    }
                    foreach (List<int> t in ticks)
                    {
                        // 2 seconds at one tick per 0.5 seconds gives 4 ticks, spaced 15 or 16
                        // frames apart.
                        Assert.Equal(4, t.Count);
                        Assert.All(new[] { t[1] - t[0], t[2] - t[1], t[3] - t[2] }, d => Assert.InRange(d, 15, 16));
                    }
                    // Waits for the revive, after which the swordsman must be alive at full
                    // health.
                    for (int i = 0; i < 30 * 30 && sword.state == HeroState.Die; i++)
                    {
                        host.Frames(1);
                    }
                    Assert.NotEqual(HeroState.Die, sword.state);
                    Assert.Equal(sword.maxHealth, sword.health);
                    int hurt = sword.dynamicData.other.hurtOther;
                    // Checks that the revived swordsman fights again, by waiting for its hurtOther
                    // to grow.
                    for (int i = 0; i < 30 * 10 && sword.dynamicData.other.hurtOther == hurt; i++)
                    {
                        host.Frames(1);
                    }
                    Assert.True(sword.dynamicData.other.hurtOther > hurt);
                }
                finally
                {
                    Facade.Instance.RemoveMediator("FrameTexts");
                }
            });
        }

        [Fact]
        public void A_push_throws_its_target_back_and_hits_it_on_landing_a_ball_hits_after_its_flight_and_a_volley_hits_again_and_again()
        {
            DotaTests._LoggedIn(host =>
            {
                // my grade 4 swordsman pushes (2 m in 0.5 s), throws a ball (3 m/s), then volleys (6 times 0.2 s)
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                // Removing index 1 leaves my grade 4 swordsman alone, so every push, ball and
                // volley comes from it.
                data.dotaMyData.RemoveAt(1);
                data.dotaMyData[0].dynamicData.grade = 4;
                DotaTests.FrameTexts frames = new DotaTests.FrameTexts();
                Facade.Instance.RegisterMediator(frames);
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero opp = null;
                    for (int i = 0; i < 30 * 30 && opp == null; i++)
                    {
                        host.Frames(1);
                        // The pushed hero is found by its Repel component.
                        opp = Hero.allHeros.Find(h => h.GetComponent<Repel>() != null);
                    }
                    // pushed, it stands out of play, unhurt until it lands
                    Vector3 from = opp.position;
                    int hp = opp.health, pushed = 0;
                    // While pushed, the target is Inactive and loses no health; the loop is capped
                    // at 30 frames.
                    for (; pushed < 30 && opp.GetComponent<Repel>() != null; pushed++)
                    {
                        Assert.Equal(HeroState.Inactive, opp.state);
                        Assert.Equal(hp, opp.health);
                        host.Frames(1);
                    }
                    // 0.5 seconds at 30 frames a second is 15 or 16 frames; the target ends 2 m
                    // further along x, within 3 decimals, and is hurt on landing.
                    Assert.InRange(pushed, 15, 16);
                    Assert.Equal(from.x + 2, opp.position.x, 3);
                    Assert.True(opp.health < hp);
                    // the ball's logic position stays where it is shot; it hits when its flight's time is over
                    Liner ball = null;
                    for (int i = 0; i < 30 * 10 && ball == null; i++)
                    {
                        host.Frames(1);
                        ball = MatchManager.instance.match.matchObject.GetComponentsInChildren<Liner>().Find(l => true);
                    }
                    Vector3 at = ball.matchObject.position;
                    List<Hero> enemies = Hero.allHeros.FindAll(h => !h.isRealMine);
                    List<Vector3> aims = enemies.ConvertAll(h => h.position);
                    // seen is reset before each frame, so after the loop it marks the start of the
                    // frame in which the ball ended.
                    int flight = 0, seen = frames.texts.Count;
                    for (; flight < 30 * 5 && ball.isAlive; flight++)
                    {
                        // The ball's logic position must not move while it is alive.
                        Assert.Equal(at, ball.matchObject.position);
                        seen = frames.texts.Count;
                        host.Frames(1);
                    }
                    FFloatText hit = frames.texts.GetRange(seen, frames.texts.Count - seen).Find(t => !t.hero.isRealMine && t.intContent < 0);
                    // The expected flight in frames is the distance from the shot point to the hit
                    // hero's position at the shot, at 3 m per second: 4 m gives 40 frames, and the
                    // flight must fall in 40 to 41.5.
                    float time = Vector3.Distance(at, aims[enemies.IndexOf(hit.hero)]) / 3 * 30;
                    Assert.InRange(flight, time, time + 1.5f);
                    ChainRepeat volley = null;
                    for (int i = 0; i < 30 * 10 && volley == null; i++)
                    {
                        host.Frames(1);
                        volley = MatchManager.instance.match.matchObject.GetComponentsInChildren<ChainRepeat>().Find(l => true);
                    }
                    seen = frames.texts.Count;
                    for (int i = 0; i < 30 * 5 && volley.isAlive; i++)
                    {
                        host.Frames(1);
                    }
                    // a volley of 6 times 0.2 s hits its one target at each interval's middle: 5 hits
                    Hero me = MatchManager.instance.myHeroes[0];
                    // Plain hit damage: d = max(0, defense - phyPen), attack * (1 - d / (d +
                    // 66.7)), truncated. Attack 100 against defense 40 with no penetration gives
                    // 62.
                    Func<Hero, int> normal = h => (int)(me.attack * (1 - Mathf.Max(0, h.defense - me.phyPen) / (Mathf.Max(0, h.defense - me.phyPen) + 30 * 2 + 6.7f)));
                    List<FFloatText> hits = frames.texts.GetRange(seen, frames.texts.Count - seen).FindAll(
                        t => !t.hero.isRealMine && (-t.intContent == normal(t.hero) || -t.intContent == normal(t.hero) * 2));
                    // All 5 volley hits land on the same single target.
                    Assert.Equal(5, hits.Count);
                    Assert.All(hits, t => Assert.Same(hits[0].hero, t.hero));
                }
                finally
                {
                    Facade.Instance.RemoveMediator("FrameTexts");
                }
            });
        }

        [Fact]
        public void A_hero_with_its_resurrection_rises_after_its_fall_and_a_thrown_hero_flies_out_of_play_to_be_hit_on_landing_behind()
        {
            DotaTests._LoggedIn(host =>
            {
                // my weak grade 5 swordsman rises with 300 health 1 s after it falls; the grade 4 enemy swordsman throws a hero 1 m back (3 m/s)
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                // Grade 5 gives my swordsman its resurrection and level 1 makes it fall; grade 4
                // gives the enemy swordsman its throw.
                data.dotaMyData[0].dynamicData.grade = 5;
                data.dotaMyData[0].dynamicData.level = 1;
                data.dotaOppData[0][0].dynamicData.grade = 4;
                DotaTests.FrameTexts frames = new DotaTests.FrameTexts();
                Facade.Instance.RegisterMediator(frames);
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero sword = _Find(true, 2001);
                    for (int i = 0; i < 30 * 60 && sword.state != HeroState.Die; i++)
                    {
                        host.Frames(1);
                    }
                    int down = 0;
                    // Counts frames spent dead; the rise must come between 1 and 5 seconds after
                    // the fall.
                    for (; down < 30 * 10 && sword.state == HeroState.Die; down++)
                    {
                        host.Frames(1);
                    }
                    Assert.InRange(down, 30, 30 * 5);
                    Assert.Equal(300, sword.health);
                    // The OnDieResurrect component is gone once it has been used.
                    Assert.Null(sword.GetComponent<OnDieResurrect>());

                    Hero thrown = null, thrower = _Find(false, 2001);
                    Vector3 from = Vector3.zero, by = Vector3.zero;
                    for (int i = 0; i < 30 * 30 && thrown == null; i++)
                    {
                        // Before each frame, the position of a hero with Unreachable and the
                        // thrower's position are noted; from keeps the last position seen.
                        Hero held = Hero.allHeros.Find(h => h.GetComponent<Unreachable>() != null);
                        from = held == null ? from : held.position;
                        by = thrower.position;
                        host.Frames(1);
                        thrown = Hero.allHeros.Find(h => h.GetComponent<Ballistic>() != null);
                    }
                    // seen is reset before each frame of the flight, so at the end it marks the
                    // frame in which the hero landed.
                    int hp = thrown.health, flight = 0, seen = 0;
                    float top = 0;
                    for (; flight < 30 * 5 && thrown.GetComponent<Ballistic>() != null; flight++)
                    {
                        // During the flight the thrown hero is Inactive and loses no health; top
                        // keeps its highest y.
                        Assert.Equal(HeroState.Inactive, thrown.state);
                        Assert.Equal(hp, thrown.health);
                        top = Mathf.Max(top, thrown.position.y);
                        seen = frames.texts.Count;
                        host.Frames(1);
                    }
                    // The hero lands 1 m behind on its own side: -1 on x for my hero, +1 for an
                    // enemy, within 3 decimals.
                    Assert.Equal(from.x + (thrown.isRealMine ? -1 : 1), thrown.position.x, 3);
                    // The peak is more than 0.3 above the landing height, so the flight was an
                    // arc.
                    Assert.True(top > thrown.position.y + 0.3f);
                    // The expected flight time uses the thrower's last position before the throw
                    // and the landing point, at 3 m per second.
                    float time = Vector3.Distance(by, thrown.position) / 3 * 30;
                    Assert.InRange(flight, time, time + 1.5f);
                    // the landing hit, or its dodge
                    Assert.Contains(frames.texts.GetRange(seen, frames.texts.Count - seen), t => t.hero == thrown && (t.intContent < 0 || t.content == "floating_text_dodge"));
                }
                finally
                {
                    Facade.Instance.RemoveMediator("FrameTexts");
                }
            });
        }

        [Fact]
        public void A_chain_jumps_from_its_target_to_the_nearest_next_as_it_stays_put_and_a_beam_hits_each_target_after_its_delay()
        {
            DotaTests._LoggedIn(host =>
            {
                // my lone grade 6 mage chains two of three enemies (0.3 s a jump), then beams the two nearest (hit 0.2 s after each beam, beams 0.3 s apart)
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                // Removing index 0 leaves the mage alone on my side, and a third enemy swordsman
                // is added.
                data.dotaMyData.RemoveAt(0);
                data.dotaMyData[0].dynamicData.grade = 6;
                data.dotaOppData[0].Add(DotaTests._Hero(2001, 30));
                DotaTests.FrameTexts frames = new DotaTests.FrameTexts();
                Facade.Instance.RegisterMediator(frames);
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero mage = _Find(true, 2002);
                    List<Hero> enemies = Hero.allHeros.FindAll(h => !h.isRealMine);
                    // Lists the enemies with a damage or dodge text since index seen, once per
                    // text, so the same hero can appear more than once.
                    Func<int, List<Hero>> hits = seen => frames.texts.GetRange(seen, frames.texts.Count - seen)
                        .FindAll(t => !t.hero.isRealMine && (t.intContent < 0 || t.content == "floating_text_dodge")).ConvertAll(t => t.hero);
                    Chain chain = null;
                    int from = 0;
                    for (int i = 0; i < 30 * 30 && chain == null; i++)
                    {
                        // from is reset each frame, so when the chain appears it marks the start
                        // of that frame.
                        from = frames.texts.Count;
                        host.Frames(1);
                        chain = MatchManager.instance.match.matchObject.GetComponentsInChildren<Chain>().Find(c => true);
                    }
                    Vector3 at = chain.matchObject.position;
                    // The chain's logic position sits at the mage and must stay there for its
                    // whole life.
                    Assert.Equal(mage.position, at);
                    List<Hero> struck = hits(from);
                    Assert.Single(struck);
                    List<Vector3> places = enemies.ConvertAll(h => h.position);
                    int life = 0, jump = 0;
                    for (; life < 30 * 3 && chain.isAlive; life++)
                    {
                        Assert.Equal(at, chain.matchObject.position);
                        from = frames.texts.Count;
                        host.Frames(1);
                        // jump records the frame count of the first new hit after the first
                        // target, which is the jump to the second target.
                        jump = struck.Count == 1 && hits(from).Count > 0 ? life + 1 : jump;
                        struck.AddRange(hits(from));
                    }
                    Assert.Equal(2, struck.Count);
                    // A jump takes 0.3 seconds (9 or 10 frames), and the chain lives 18 to 20
                    // frames.
                    Assert.InRange(jump, 9, 10);
                    Assert.InRange(life, 18, 20);
                    Vector3 first = places[enemies.IndexOf(struck[0])];
                    // Using positions taken when the chain appeared, the second target is the
                    // enemy nearest to the first.
                    Assert.Equal(enemies.FindAll(h => h != struck[0]).ConvertAll(h => Vector3.Distance(places[enemies.IndexOf(h)], first)).Min(), Vector3.Distance(places[enemies.IndexOf(struck[1])], first));
                    // Waits for the mage's action to be the beam before counting the two beam
                    // hits.
                    for (int i = 0; i < 30 * 10 && !(mage.mAction != null && mage.mAction.gameObject.name == "Beam"); i++)
                    {
                        host.Frames(1);
                    }
                    List<int> when = new List<int>();
                    struck.Clear();
                    for (int i = 0; i < 30 * 2 && struck.Count < 2; i++)
                    {
                        from = frames.texts.Count;
                        host.Frames(1);
                        hits(from).ForEach(h => { struck.Add(h); when.Add(i); });
                    }
                    Assert.NotSame(struck[0], struck[1]);
                    // The first hit comes 9 to 11 frames after the beam is seen, and the second 9
                    // or 10 frames after the first, on a different enemy.
                    Assert.InRange(when[0], 9, 11);
                    Assert.InRange(when[1] - when[0], 9, 10);
                }
                finally
                {
                    Facade.Instance.RemoveMediator("FrameTexts");
                }
            });
        }

        [Fact]
        public void An_exiled_hero_leaves_the_fight_unseen_and_untouched_for_its_time_then_comes_back_to_fight()
        {
            DotaTests._LoggedIn(host =>
            {
                // my grade 6 swordsman opens by exiling the nearest enemy for 2 s
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                data.dotaMyData[0].dynamicData.grade = 6;
                List<Hero[]> blows = new List<Hero[]>();
                HeroAction.HeroActionDetailedEventHandler watch = (a, targets, action) => targets.ForEach(t => blows.Add(new[] { a, t }));
                HeroAction.beforeAnyAttack += watch;
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero gone = null;
                    for (int i = 0; i < 30 * 30 && gone == null; i++)
                    {
                        host.Frames(1);
                        // The exiled hero is found by its Exiled component and must be an enemy.
                        gone = Hero.allHeros.Find(h => h.GetComponent<Exiled>() != null);
                    }
                    Assert.False(gone.isRealMine);
                    // One more frame passes before counting, so frames starts at 1 and the blow
                    // list is cleared only after that frame.
                    host.Frames(1);
                    blows.Clear();
                    int hp = gone.health, frames = 1;
                    for (; frames < 30 * 10 && gone.GetComponent<Exiled>() != null; frames++)
                    {
                        // Every frame of the exile the hero is in the Exiled state, runs no action
                        // and its display animation is off.
                        Assert.Equal(HeroState.Exiled, gone.state);
                        Assert.Null(gone.mAction);
                        Assert.False(DisplayManager.instance.GetHero(gone).animationActive);
                        host.Frames(1);
                    }
                    // 2 seconds is 60 frames; up to 63 are allowed.
                    Assert.InRange(frames, 60, 63);
                    // No blow was struck by or at the exiled hero, and its health is unchanged.
                    Assert.DoesNotContain(blows, b => b[0] == gone || b[1] == gone);
                    Assert.Equal(hp, gone.health);
                    // When the exile ends its display animation is on again; the loop below then
                    // waits for it to attack.
                    Assert.True(DisplayManager.instance.GetHero(gone).animationActive);
                    for (int i = 0; i < 30 * 10 && !blows.Exists(b => b[0] == gone); i++)
                    {
                        host.Frames(1);
                    }
                    Assert.Contains(blows, b => b[0] == gone);
                }
                finally
                {
                    HeroAction.beforeAnyAttack -= watch;
                }
            });
        }
    }
}
