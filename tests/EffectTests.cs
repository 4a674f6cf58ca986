using System;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Hero effects in fights from the start, on the grade 3 skills and passives that the hero prefabs ship.
    public class EffectTests
    {
        private static DotaProxy _Proxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }

        private static Hero _Find(bool mine, int tplID)
        {
            return Hero.allHeros.Find(h => h.isRealMine == mine && h.dynamicData.tplID == tplID);
        }

        [Fact]
        public void A_cure_heals_a_hurt_friend_and_vampire_gives_the_attacker_its_share_of_each_blow()
        {
            DotaTests._LoggedIn(host =>
            {
                // at grade 3 my swordsman drinks what it takes (vampire 160), my mage cures the sickest friend
                MutualDotaData data = DotaTests._Data(DotaType.PVP, 30, 30);
                data.dotaMyData.ForEach(h => h.dynamicData.grade = 3);
                DotaTests.FrameTexts frames = new DotaTests.FrameTexts();
                Facade.Instance.RegisterMediator(frames);
                try
                {
                    ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                    Hero sword = _Find(true, 2001);
                    Hero mage = _Find(true, 2002);
                    HeroAction heal = mage.actions.Find(a => a.gameObject.name == "Heal");
                    bool cured = false, drank = false;
                    for (int i = 0; i < 30 * 90 && !(cured && drank) && !_Proxy.isGameOver; i++)
                    {
                        List<Hero> mine = MatchManager.instance.myHeroes;
                        int[] before = mine.ConvertAll(h => h.health).ToArray();
                        int seen = frames.texts.Count;
                        host.Frames(1);
                        List<FFloatText> now = frames.texts.GetRange(seen, frames.texts.Count - seen);
                        foreach (FFloatText add in now.FindAll(t => t.ftType == FloatTextType.Add))
                        {
                            if (add.hero == sword && now.Exists(t => !t.hero.isRealMine && t.intContent < 0 && -t.intContent * 160 / 320 == add.intContent))
                            {
                                drank = true;
                                continue;
                            }
                            int cure = Mathf.CeilToInt(((100 + 10 * heal.levelIndex) + mage.magic * 5000 * 0.0001f) * (mage.cure * 0.01f + 1f));
                            Assert.Equal(cure, add.intContent);
                            int k = mine.IndexOf(add.hero);
                            cured |= before[k] < add.hero.maxHealth && add.hero.health > before[k];
                        }
                    }
                    Assert.True(drank);
                    Assert.True(cured);
                }
                finally
                {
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
                data.dotaMyData[1].dynamicData.grade = 3;
                data.dotaOppData[0][0].dynamicData.grade = 3;
                data.dotaOppData[0][1].dynamicData.grade = 2;
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                Hero mage = _Find(false, 2002);
                Hero sword = _Find(false, 2001);
                for (int i = 0; i < 30 * 30 && mage.GetComponent<Silenced>() == null; i++)
                {
                    host.Frames(1);
                    Assert.Null(sword.GetComponent<Silenced>());
                }
                host.Frames(1);
                bool attacked = false;
                for (int i = 0; i < 30 * 10 && mage.GetComponent<Silenced>() != null; i++)
                {
                    Assert.False(mage.mAction != null && mage.mAction.canBeSilended);
                    attacked |= mage.mAction != null;
                    host.Frames(1);
                }
                Assert.True(attacked);
                Assert.Null(mage.GetComponent<Silenced>());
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
                data.dotaMyData[0].dynamicData.level = 1;
                data.dotaMyData[1].dynamicData.grade = 3;
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
                Hero summoned = null;
                for (int i = 0; i < 30 * 60 && summoned == null; i++)
                {
                    host.Frames(1);
                    summoned = Hero.allHeros.Find(h => h.GetComponent<Summoned>() != null);
                }
                Assert.NotNull(summoned);
                Assert.True(summoned.isRealMine);
                Assert.Same(MatchManager.instance.myTeamMO, summoned.matchObject.parent);
                for (int i = 0; i < 30 * 30 && summoned.dynamicData.other.hurtOther == 0; i++)
                {
                    host.Frames(1);
                }
                Assert.True(summoned.dynamicData.other.hurtOther > 0);
                Assert.NotNull(DisplayManager.instance.GetHero(summoned));
                // leaving the fight from the pause takes the summoned hero off with it
                host.Tap("GUI_DotaUI/pause/btnStop");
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
                host.Frames(2);
                Hero sword = _Find(true, 2001);
                Hero mage = _Find(true, 2002);
                Assert.Equal(mage.baseData.attack + 50, mage.attack);
                Assert.Equal(sword.baseData.attack, sword.attack);
                Hero.allHeros.FindAll(h => !h.isRealMine).ForEach(h => Assert.Equal(h.baseData.attack, h.attack));

                GameObject tip = (Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator).dotaUI.goNextTip.gameObject;
                for (int i = 0; i < 30 * 90 && !tip.activeSelf; i++)
                {
                    host.Frames(1);
                }
                host.Tap("GUI_DotaUI/goNextTip");
                for (int i = 0; i < 30 * 30 && _Proxy.order == 0; i++)
                {
                    host.Frames(1);
                }
                Assert.Equal(1, _Proxy.order);
                Assert.Equal(mage.baseData.attack + 50, mage.attack);
                for (int i = 0; i < 30 * 90 && sword.state != HeroState.Die; i++)
                {
                    host.Frames(1);
                }
                Assert.Equal(HeroState.Die, sword.state);
                Assert.Equal(mage.baseData.attack, mage.attack);
            });
        }
    }
}
