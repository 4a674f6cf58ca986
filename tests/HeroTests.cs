/*
 * Drives the game's hero, formation, equipment, enchanting, level-up, advance, evolution, skill
 * and soul-stone panels end to end through a GameHost. Each test opens with _Start, which boots
 * the host, waits for the login connection, initializes the managers and feeds the player and hero
 * messages. The test then taps panel paths, runs frames, plays server replies and checks the
 * panels' text dumps and the last packet of each command. The managers, ModuleManager and the
 * Facade are singletons that outlive a test, so each test calls _Stop before its host is disposed.
 * _Heroes, _Detail and _Skills build on one another in that order.
 */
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
        /// <summary>
        /// Two heroes owned by player 1, both at tone 1: 2001 with two stars at level 5 and 2002
        /// with one star at level 3. The tests read star counts, levels and the list order from
        /// these values.
        /// </summary>
        private const string HEROES = "[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":5,\"exprience\":0},"
            + "{\"player_id\":1,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":3,\"exprience\":0}]";

        // The game started and connected, the player and his heroes given by the server.
        private static GameHost _Start(string heroes = HEROES)
        {
            // TextWriter.Null is passed, so whatever the host writes there is dropped.
            GameHost host = new GameHost(TextWriter.Null);
            host.Start();
            host.Frames(2);
            host.WaitForLoginConnection();
            // The managers start in this order, and _Stop clears the same five in reverse.
            TPLManager.instance.InitWhenSimulator();
            PlayerManager.instance.Init();
            ItemManager.instance.Init();
            HeroManager.instance.Init();
            SkillTimeManager.instance.Init();
            EnchantingManager.instance.Init();
            host.Frames(2);
            // The player arrives before the heroes. Each Server call in this file is followed by
            // frames before anything reads its result.
            host.Server("13001", "{\"playerId\":1,\"playerLevel\":20}");
            host.Server("Update_heroCmd", heroes);
            host.Frames(1);
            return host;
        }

        // What the game logs as it quits.
        private static string _QuitLog(GameHost host)
        {
            // Standard error is swapped for a StringWriter around Dispose and put back afterwards.
            // The returned text is only what the quit wrote, and callers check it for "Exception".
            TextWriter err = System.Console.Error;
            StringWriter log = new StringWriter();
            System.Console.SetError(log);
            host.Dispose();
            System.Console.SetError(err);
            return log.ToString();
        }

        /// <summary>
        /// Empties the singleton managers so the next test's _Start begins from empty state. It
        /// runs inside the using block, before the host is disposed.
        /// </summary>
        private static void _Stop()
        {
            EnchantingManager.instance.Clear();
            SkillTimeManager.instance.Clear();
            HeroManager.instance.Clear();
            ItemManager.instance.Clear();
            PlayerManager.instance.Clear();
        }

        [Fact]
        public void Formation_joins_and_quits_heroes_then_saves_the_arena_team()
        {
            using (GameHost host = _Start())
            {
                // the mage raised to grade 6 by the server: its grade row gives 1000 health, and 18 for each of its 45 strength (40 from the row)
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2002,\"tone\":6,\"star_level\":1,\"level\":3,\"exprience\":0}]");
                // The PVP type opens the formation with the player's own heroes sorted into rows:
                // the swordsman in the first row and the mage in the third.
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = (int)FormationModuleType.PVP });
                host.Frames(10);
                Assert.Contains("imgPhoto [2001]", host.Show("GUI_FormationPanel/firstPhalanx/item0"));
                Assert.Contains("imgPhoto [2002]", host.Show("GUI_FormationPanel/thirdPhalanx/item0"));

                // A tap on a listed hero adds him to the team, so the order of these two taps
                // gives the team order [2001, 2002].
                host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
                host.Frames(10);
                FormationProxy proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                Assert.Equal(new[] { 2001, 2002 }, proxy.team.Select(h => h.tplID));
                // The dump lists one GUI_MoveIcon child, at two-space indent, per team member.
                Assert.Equal(2, host.Show("TeamerPanel").Split('\n').Count(l => l.StartsWith("  GUI_MoveIcon")));

                // The icon tapped is 2001's, as the team left, [2002], shows; tapping a member's
                // icon removes him.
                host.Tap("TeamerPanel/GUI_MoveIcon");
                host.Frames(10);
                Assert.Equal(new[] { 2002 }, proxy.team.Select(h => h.tplID));

                host.Tap("GUI_FormationPanel/btnFight");
                // The fight button sends only the team's hero ids and its power, and closes the
                // formation module.
                Assert.Equal("<- Update_teamCmd {\"team_power\":875,\"hero_id\":[2002]}", host.LastSent("Update_teamCmd"));
                // 1000 + 45 × 18 = 1810, computed from the grade-6 update sent at the start.
                Assert.Equal(1810, HeroManager.instance.GetHeroByPetid(2002).maxHealth);
                Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)));
                // The saved team, read back from player prefs with the arguments 2 and 0, matches
                // the team that was sent.
                Assert.Equal(new[] { 2002 }, HeroManager.instance.GetTeamIDsFromPlayerPrefs(2, 0));
                _Stop();
            }
        }

        [Fact]
        public void Guild_formation_changes_team_and_resets_all_places()
        {
            using (GameHost host = _Start())
            {
                // Type 11 with maxTeamCount 4 lets heroes be split into several numbered teams.
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = 11, maxTeamCount = 4 });
                host.Frames(10);
                FormationProxy proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                HeroData sword = HeroManager.instance.GetHeroByPetid(2001), mage = HeroManager.instance.GetHeroByPetid(2002);
                // The swordsman joins team 1, the second phalanx button switches to team 2, and
                // the mage joins that team. GetTeamNum then reports 1 and 2.
                host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/phalanxBtn/item1");
                host.Frames(10);
                host.Tap("GUI_FormationPanel/thirdPhalanx/item0");
                host.Frames(10);
                Assert.Equal(2, proxy.currentTeamNum);
                Assert.Equal(new[] { 1, 2 }, new[] { proxy.GetTeamNum(sword), proxy.GetTeamNum(mage) });

                // The reset returns to team 1 and gives every hero team number 0, which stands for
                // no team.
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
                // Only 2001 is raised to level 20. 2002 stays at level 3 and must not appear in
                // this formation.
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":20,\"exprience\":0}]");
                host.Frames(1);
                // 30 of 120 health left, so the bar's fillAmount is 30 / 120 = 0.25.
                HeroManager.instance.usedHeroData[2001] = new HeroManager.UserHeroData { heroHp = 30, maxHp = 120, heroMp = 0 };
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = (int)FormationType.Mirror });
                host.Frames(10);
                FormationProxy proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                Assert.Equal(new[] { 2001 }, proxy.heroes.Select(h => h.tplID));
                Assert.Equal(0.25f, UnityEngine.GameObject.Find("GUI_FormationPanel/firstPhalanx/item0/imgHP").GetComponent<UISprite>().fillAmount);
                // The mage is filtered out, so the third row has no item.
                Assert.Null(UnityEngine.GameObject.Find("GUI_FormationPanel/thirdPhalanx/item0"));
                host.Tap("GUI_FormationPanel/btnClose");

                // the server's expedition data gives -1 for a used hero at full health: his bar shows, not dead, and a tap picks him
                ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
                host.Server("26000", "{\"difficulty\":1,\"currentLevel\":1,\"usedHeroList\":[{\"heroTplId\":2001,\"heroHp\":-1,\"heroMp\":0,\"maxHp\":120}],\"levelRewardMoney\":[]}");
                host.Frames(1);
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = (int)FormationType.Mirror });
                host.Frames(10);
                Assert.Contains("\n  barState\n", host.Show("GUI_FormationPanel/firstPhalanx/item0"));
                Assert.False(UnityEngine.GameObject.Find("GUI_FormationPanel/firstPhalanx/item0/txtDead").GetComponent<UILabel>().enabled);
                host.Tap("GUI_FormationPanel/firstPhalanx/item0");
                host.Frames(10);
                // The module was reopened, so the proxy is looked up again instead of reusing the
                // one from the first opening.
                proxy = (FormationProxy)Facade.Instance.RetrieveProxy(FormationProxy.NAME);
                Assert.Equal(new[] { 2001 }, proxy.team.Select(h => h.tplID));
                host.Tap("GUI_FormationPanel/btnClose");
                // The expedition module and the used-hero data are removed here, before _Stop, so
                // they do not leak into later tests.
                ModuleManager.instance.RemoveAdditionalModule(typeof(ExpeditionModule));
                HeroManager.instance.usedHeroData.Clear();
                _Stop();
            }
        }
    
        // The loading panel's managers and modules for heroes, then the hero list open on the town's button.
        private static void _Heroes(GameHost host, string goods)
        {
            // Registers the modules the hero screens rely on, then sends a richer player message
            // with coins, diamonds and VIP level, and then the bag. Only after that does the
            // notification open the hero list.
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            ModuleManager.instance.AddAdditionalModule(typeof(EquipmentStrengthenModule));
            ModuleManager.instance.AddAdditionalModule(typeof(HeroModule));
            ModuleManager.instance.AddAdditionalModule(typeof(EnchantingModule));
            host.Server("13001", "{\"playerId\":1,\"playerLevel\":20,\"playerCoin\":1000000,\"playerDiamond\":500,\"playerVipLevel\":1}");
            host.Server("Get_item_infoCmd", goods);
            Facade.Instance.SendNotification("SHOW_HERO_PANEL");
            host.Frames(10);
        }

        // The swordsman's detail, opened from the hero list.
        private static void _Detail(GameHost host, string goods = "[]")
        {
            // The first item of the unfiltered list is the swordsman (2001), which the tests that
            // use this helper expect.
            _Heroes(host, goods);
            host.Tap("GUI_HeroPanel/getPhalanx/item0");
            host.Frames(10);
        }

        [Fact]
        public void Hero_list_filters_by_place_and_opens_a_hero_with_attributes_and_equipment()
        {
            using (GameHost host = _Start())
            {
                _Heroes(host, "[]");
                // The full list keeps the hero order 2001, 2002.
                Assert.Contains("imgItem [2001]", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                Assert.Contains("imgItem [2002]", host.Show("GUI_HeroPanel/getPhalanx/item1"));
                // each shows its own stars (2 and 1)
                Assert.Equal(2, host.Show("GUI_HeroPanel/getPhalanx/item0/ph").Split('\n').Count(l => l.StartsWith("  item") && !l.Contains("inactive")));
                // Each star is a child named "item…" under ph; a dump line marked inactive is a
                // hidden star and is not counted.
                Assert.Equal(1, host.Show("GUI_HeroPanel/getPhalanx/item1/ph").Split('\n').Count(l => l.StartsWith("  item") && !l.Contains("inactive")));
                // The back filter keeps only the mage, so he moves to item0 and no item1 exists.
                host.Tap("GUI_HeroPanel/btnBack");
                host.Frames(5);
                Assert.Contains("imgItem [2002]", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                Assert.Null(UnityEngine.GameObject.Find("GUI_HeroPanel/getPhalanx/item1"));

                host.Tap("GUI_HeroPanel/btnAll");
                host.Frames(5);
                host.Tap("GUI_HeroPanel/getPhalanx/item0");
                host.Frames(10);
                string detail = host.Show("GUI_HeroDetailedInfoPanel");
                Assert.Contains("txtHeroName \"剑士\"", detail);
                Assert.Contains("txtLevel \"5\"", detail);
                // Nothing is worn and the bag is empty, yet the first slot still shows 30011, the
                // item it takes at tone 1.
                Assert.Contains("equip0 [30011]", detail);
                _Stop();
            }
        }

        [Fact]
        public void Atlas_opens_with_the_hero_and_comes_back_after_the_skills()
        {
            using (GameHost host = _Start())
            {
                _Detail(host);
                // The atlas opens together with the hero's detail.
                Assert.Contains("txtHeroName \"剑士\"", host.Show("GUI_HeroAltas"));
                // Opening the skills hides the atlas. The atlas button then shows it again.
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnSkillUp");
                host.Frames(10);
                Assert.Null(UnityEngine.GameObject.Find("GUI_HeroAltas"));
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnAltas");
                host.Frames(10);
                Assert.NotNull(UnityEngine.GameObject.Find("GUI_HeroAltas"));
                _Stop();
            }
        }

        [Fact]
        public void The_detail_button_opens_the_hero_s_attributes()
        {
            using (GameHost host = _Start())
            {
                _Detail(host);
                // The detail button opens a separate panel that carries the hero's introduction,
                // growth and attributes.
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnDetaild");
                host.Frames(10);
                string attributes = host.Show("GUI_OneHeroDetailPanel");
                Assert.Contains("txtHeroIntroduce \"剑士\"", attributes);
                // the growth of the hero's two stars, then his attributes
                Assert.Contains("[FF0000]力量成长：[-]3\n", attributes);
                Assert.Contains("最大生命: ", attributes);
                _Stop();
            }
        }

        [Fact]
        public void Wear_equipment_sends_the_hero_and_place()
        {
            using (GameHost host = _Start())
            {
                // The bag holds the one 30011 that slot 0 takes, so tapping the slot offers to
                // wear it.
                _Detail(host, "[{\"goodsId\":30011,\"goodsNum\":1}]");
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/equip0");
                host.Frames(10);
                Assert.Contains("forgingBtnLabel \"装备\"", host.Show("GUI_ForgingPanel"));
                host.Tap("GUI_ForgingPanel/forgingBtn");
                // Slot equip0 is sent as equipPos 0, with the hero's template id.
                Assert.Equal("<- Wear_equipCmd {\"heroTplId\":2001,\"equipPos\":0}", host.LastSent("Wear_equipCmd"));
                host.Server("Wear_equipCmd", "null");
                host.Frames(2);
                // The empty reply is enough for the slot to show its worn effect.
                Assert.Contains("EquipFX", host.Show("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/equip0"));
                _Stop();
            }
        }

        [Fact]
        public void Forge_sends_the_equipment_of_the_next_grade()
        {
            // Tone 2 with 30011 worn at pos 1. That pos lands in slot equip0, and forging offers
            // the next grade's item.
            using (GameHost host = _Start("[{\"player_id\":1,\"pet_id\":2001,\"tone\":2,\"star_level\":2,\"level\":5,\"exprience\":0,\"equipment_sum\":[{\"pos\":1,\"id\":30011}]}]"))
            {
                _Detail(host, "[{\"goodsId\":30011,\"goodsNum\":1},{\"goodsId\":60001,\"goodsNum\":2}]");
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/equip0");
                host.Frames(10);
                string real = host.Show("GUI_ForgingPanelReal");
                Assert.Contains("forgingEquipmentName \"装备2-1\"", real);
                // The bag's two 60001 against the two needed.
                Assert.Contains("needNumLabel \"2[-]/2\"", real);
                host.Tap("GUI_ForgingPanelReal/forgingBtn");
                // The packet names the item to be made, 30021, not the one worn.
                Assert.Equal("<- Strengthen_equipmentCmd {\"goodsId\":30021}", host.LastSent("Strengthen_equipmentCmd"));
                // This tap comes before the first reply arrives.
                host.Tap("GUI_ForgingPanelReal/forgingBtn");
                host.Server("Strengthen_equipmentCmd", "null");
                host.Frames(60);
                host.Tap("GUI_ForgingPanelReal/forgingBtn");
                // Polls every 10 ms, at most 200 times (about 2 s), until a second forge packet
                // appears in the server lines.
                for (int i = 0; i < 200 && host.server.lines.Count(l => l.StartsWith("<- Strengthen_equipmentCmd ")) < 2; i++)
                {
                    System.Threading.Thread.Sleep(10);
                }
                // Three taps produced exactly two packets.
                Assert.Equal(2, host.server.lines.Count(l => l.StartsWith("<- Strengthen_equipmentCmd ")));
                _Stop();
            }
        }

        [Fact]
        public void Enchant_quick_spends_diamonds_on_the_equipment_picked()
        {
            // The hero wears 30021 at pos 1, which is slot equip0 and equipPos 0 in the enchant
            // packet.
            using (GameHost host = _Start("[{\"player_id\":1,\"pet_id\":2001,\"tone\":2,\"star_level\":2,\"level\":5,\"exprience\":0,\"equipment_sum\":[{\"pos\":1,\"id\":30021}]}]"))
            {
                _Heroes(host, "[]");
                // 20000 diamonds and VIP level 2 are set before the enchanting panel opens.
                host.Server("13001", "{\"playerId\":1,\"playerLevel\":20,\"playerDiamond\":20000,\"playerVipLevel\":2}");
                Facade.Instance.SendNotification("SHOW_ENCHANTING_PANEL");
                host.Frames(10);
                // The panel asks for a hero until one is chosen from the selection panel.
                Assert.Contains("txtNotice \"请选择英雄\"", host.Show("GUI_EnchantingPanel"));
                host.Tap("GUI_EnchantingPanel/btnSelectHero");
                host.Frames(10);
                host.Tap("GUI_SelectHeroPanel/phalanx/item0");
                host.Frames(10);
                Assert.False(UIUtil.GetPanel<EnchantingPanel>().btnQuickEnchant.gameObject.activeInHierarchy); // not tappable before an item is chosen
                host.Tap("GUI_EnchantingPanel/equip0");
                host.Frames(10);
                string panel = host.Show("GUI_EnchantingPanel");
                Assert.Contains("txtEquipName \"装备2-1\"", panel);
                Assert.Contains("txtDiamondCost \"15000\"", panel);
                host.Tap("GUI_EnchantingPanel/goQuickEnchantParent/btnQuickEnchant");
                // Type 2 is the quick enchant paid in diamonds, so materials is empty.
                Assert.Equal("<- Equip_enchantingCmd {\"type\":2,\"heroTplId\":2001,\"equipPos\":0,\"materials\":[]}", host.LastSent("Equip_enchantingCmd"));
                // The hero update raises enchantExp to 1500, and the empty reply follows. The
                // panel then shows the new level.
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":2,\"star_level\":2,\"level\":5,\"exprience\":0,\"equipment_sum\":[{\"pos\":1,\"id\":30021,\"enchantExp\":1500}]}]");
                host.Server("Equip_enchantingCmd", "null");
                host.Frames(30);
                Assert.Contains("txtEquipLevel \"附魔5级\"", host.Show("GUI_EnchantingPanel"));
                // level 5 doubles the item's stats once: health (100 + 4 strength * 18) * 2, attack (10 + 4 strength + 4 agility * 0.4) * 2
                EquipData enchanted = HeroManager.instance.GetHeroByPetid(2001).equips[0];
                // Health works out as (100 + 4 × 18) × 2 = 172 × 2 = 344.
                Assert.Equal(new[] { 344, 30 }, new[] { enchanted.maxHealth, enchanted.attack });
                _Stop();
                // the game quits with the panel open: it disposes while its module stands
                Assert.DoesNotContain("Exception", _QuitLog(host));
            }
        }

        [Fact]
        public void Level_up_uses_the_exp_items_pressed_short_and_held()
        {
            using (GameHost host = _Start())
            {
                // Six exp items with id 71 in the bag. Each use takes one from the count shown on
                // goods0.
                _Detail(host, "[{\"goodsId\":71,\"goodsNum\":6}]");
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnExperienceUp");
                host.Frames(10);
                host.Server("13001", "{\"playerId\":1,\"playerLevel\":10}");
                host.Frames(20);
                // Two short taps spend two items: 6 − 2 = 4.
                host.Tap("GUI_ExperiencePanel/goods0");
                host.Frames(2);
                host.Tap("GUI_ExperiencePanel/goods0");
                host.Frames(20);
                Assert.Contains("num \"4\"", host.Show("GUI_ExperiencePanel/goods0"));
                // held: one after the long-press delay (0.5 s), then one each interval (0.2 s): three in 1 s
                host.Press("GUI_ExperiencePanel/goods0");
                host.Frames(30);
                host.Release("GUI_ExperiencePanel/goods0");
                host.Frames(2);
                // Three more were spent while held: 4 − 3 = 1.
                Assert.Contains("num \"1\"", host.Show("GUI_ExperiencePanel/goods0"));
                host.Tap("GUI_ExperiencePanel/close");
                // Uses are counted on the panel and sent in a single packet on close: 2 tapped + 3
                // held = 5.
                Assert.Equal("<- Use_goodsCmd {\"heroId\":2001,\"goodsId\":71,\"useNum\":5}", host.LastSent("Use_goodsCmd"));
                // opened again and closed untouched: a new panel, nothing sent
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnExperienceUp");
                host.Frames(10);
                host.Tap("GUI_ExperiencePanel/close");
                host.Frames(10);
                // Waits so that any late send would be in the server lines before the count is
                // checked.
                System.Threading.Thread.Sleep(300);
                // Exactly one use packet over both openings.
                Assert.Single(host.server.lines, l => l.StartsWith("<- Use_goodsCmd"));
                _Stop();
            }
        }

        [Fact]
        public void Advance_asks_the_server_once_every_equipment_is_worn()
        {
            using (GameHost host = _Start())
            {
                // All six items for tone 1 are worn, 30011 to 30016 at pos 1 to 6, so advancing is
                // allowed.
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":5,\"exprience\":0,\"equipment_sum\":["
                    + "{\"pos\":1,\"id\":30011},{\"pos\":2,\"id\":30012},{\"pos\":3,\"id\":30013},{\"pos\":4,\"id\":30014},{\"pos\":5,\"id\":30015},{\"pos\":6,\"id\":30016}]}]");
                _Detail(host);
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnAdvance");
                Assert.Equal("<- Advance_Good_InfoCmd {\"id\":2001}", host.LastSent("Advance_Good_InfoCmd"));
                host.Frames(30);
                // The update takes the hero to tone 2 with nothing worn, then the advance reply
                // comes.
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":2,\"star_level\":2,\"level\":5,\"exprience\":0}]");
                host.Server("Advance_Good_InfoCmd", "{\"id\":2001,\"good_info\":[]}");
                host.Frames(100);
                Assert.Contains("txtCurrentHealth \"", host.Show("GUI_AdvanceSuccessPanel"));
                // Touch is enabled again once the success panel has shown.
                Assert.False(UICamera.disableTouch);
                // nothing worn now: refused, saying why
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnAdvance");
                Assert.Contains("装备未穿齐或品阶低于英雄", host.Show("GUI_Hint"));
                _Stop();
            }
        }

        [Fact]
        public void Advance_from_grade_three_with_its_six_items_worn_then_grade_four_shows_its_six_items()
        {
            // The six grade-3 items, 30031 to 30036, worn at pos 1 to 6. The same list stays worn
            // after the advance.
            const string WORN = "\"equipment_sum\":[{\"pos\":1,\"id\":30031},{\"pos\":2,\"id\":30032},{\"pos\":3,\"id\":30033},{\"pos\":4,\"id\":30034},{\"pos\":5,\"id\":30035},{\"pos\":6,\"id\":30036}]}]";
            using (GameHost host = _Start("[{\"player_id\":1,\"pet_id\":2001,\"tone\":3,\"star_level\":2,\"level\":20,\"exprience\":0," + WORN))
            {
                _Detail(host);
                string detail = host.Show("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem");
                Assert.Contains("txtHeroName \"剑士", detail);
                Assert.Contains("txtLevel \"20\"", detail);
                Assert.DoesNotContain("txtFightPower \"\"", detail);
                // Builds "  equip0 [30031]" through "  equip5 [30036]": slot i − 1 holds 3003i.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }.Select(i => "  equip" + (i - 1) + " [3003" + i + "]"), detail.Split('\n').Where(l => l.StartsWith("  equip")));
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnAdvance");
                Assert.Equal("<- Advance_Good_InfoCmd {\"id\":2001}", host.LastSent("Advance_Good_InfoCmd"));
                host.Frames(30);
                // At tone 4 the worn items are still the grade-3 ones, yet the slots show the
                // grade-4 items 30041 to 30046.
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":4,\"star_level\":2,\"level\":20,\"exprience\":0," + WORN);
                host.Server("Advance_Good_InfoCmd", "{\"id\":2001,\"good_info\":[]}");
                host.Frames(100);
                detail = host.Show("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem");
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }.Select(i => "  equip" + (i - 1) + " [3004" + i + "]"), detail.Split('\n').Where(l => l.StartsWith("  equip")));
                // the grade-3 item worn: its forging shows the next, 30041
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/equip0");
                host.Frames(10);
                Assert.Contains("equipmentNameLable \"装备4-1(0)\"", host.Show("GUI_ForgingPanel"));
                _Stop();
            }
        }

        [Fact]
        public void Evolve_asks_after_the_coin_alert()
        {
            using (GameHost host = _Start())
            {
                // Fifty goods with the hero's own id 2001 are in the bag before the evolve button
                // is pressed.
                _Detail(host, "[{\"goodsId\":2001,\"goodsNum\":50}]");
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnEvolution");
                host.Frames(5);
                Assert.Contains("进化需要花费300000金币", host.Show("GUI_Alert"));
                // Nothing is sent until the alert's OK is tapped.
                host.Tap("GUI_Alert/btnOK");
                Assert.Equal("<- ApplyForEvolutionCmd {\"id\":2001}", host.LastSent("ApplyForEvolutionCmd"));
                host.Server("ApplyForEvolutionCmd", "{\"id\":2001}");
                host.Frames(100);
                // The success panel shows the hero's strength growth after the evolution reply.
                Assert.Contains("txtCurrentStrengthGrow \"3\"", host.Show("GUI_EvolutionSuccessPanel"));
                _Stop();
            }
        }

        // The skill panel of the swordsman with the skill points the server gives (64012).
        private static void _Skills(GameHost host, int points)
        {
            _Detail(host);
            // Points are given with a time taken from TimeManager at the call. The timer test
            // reads it as a full countdown.
            host.Server("Update_timeCmd", "{\"point\":" + points + ",\"time\":" + TimeManager.instance.GetTimeInterval(0) + ",\"buyTimes\":0}");
            // The points arrive before the skill panel opens, so the panel shows them.
            host.Frames(2);
            host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnSkillUp");
            host.Frames(10);
        }

        [Fact]
        public void Skill_upgrade_spends_the_last_point_and_uploads()
        {
            using (GameHost host = _Start())
            {
                _Skills(host, 1);
                host.Tap("GUI_SkillPanel/phalanx/item0/add");
                // With a point on hand, the upgrade is sent at once: skill index 1 for item0,
                // count 1.
                Assert.Equal("<- Update_SkillCmd {\"id\":2001,\"skills\":[{\"index\":1,\"count\":1}]}", host.LastSent("Update_SkillCmd"));
                host.Frames(2);
                Assert.Contains("skilllevel \"lv.2\"", host.Show("GUI_SkillPanel/phalanx/item0"));
                _Stop();
            }
        }

        [Fact]
        public void Skill_point_timer_shows_the_points_and_the_time_to_the_next()
        {
            using (GameHost host = _Start())
            {
                _Skills(host, 3);
                string panel = host.Show("GUI_SkillPanel");
                Assert.Contains("ableAdd \"3\"", panel);
                // a slow machine may have seen the clock turn
                Assert.Matches("surplusTime \"00:0(5:00|4:59)\"", panel);
                _Stop();
            }
        }

        [Fact]
        public void Buy_skill_points_when_none_is_left()
        {
            using (GameHost host = _Start())
            {
                _Skills(host, 0);
                // With no points, the add button opens the buy panel instead of sending.
                host.Tap("GUI_SkillPanel/phalanx/item0/add");
                host.Frames(5);
                host.Tap("GUI_ExchangeSkillPanel/btnBuy");
                Assert.Equal("<- Update_BuyCmd {}", host.LastSent("Update_BuyCmd"));
                // The buy reply sets 10 points and one purchase.
                host.Server("Update_BuyCmd", "{\"points\":10,\"times\":1}");
                host.Frames(20);
                Assert.Contains("ableAdd \"10\"", host.Show("GUI_SkillPanel"));
                // a bought point is spent: the skill goes up and leaving the hero sends it, no buy panel again
                host.Tap("GUI_SkillPanel/phalanx/item0/add");
                host.Frames(2);
                Assert.Null(UnityEngine.GameObject.Find("GUI_ExchangeSkillPanel"));
                host.Tap("GUI_HeroDetailedInfoPanel/goRightPointer");
                // Leaving the hero through the right pointer sends the upgrade made with the
                // bought point.
                Assert.Equal("<- Update_SkillCmd {\"id\":2001,\"skills\":[{\"index\":1,\"count\":1}]}", host.LastSent("Update_SkillCmd"));
                _Stop();
            }
        }

        [Fact]
        public void Soul_stones_show_where_they_come_from()
        {
            using (GameHost host = _Start())
            {
                // Seven stones of the hero's own id, against the 50 needed for the next star.
                _Detail(host, "[{\"goodsId\":2001,\"goodsNum\":7}]");
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnGetTheSoulTone");
                host.Frames(10);
                Assert.Contains("txtSoulStoneNum \"([FF0000]7[-]/50)\"", host.Show("GUI_GetSoulStone"));
                // 30 stones: more than star 2 took (20), still short of star 3's 50, so still red
                host.Tap("GUI_GetSoulStone/btnClose");
                // The bag update sets the count to 30. The panel is reopened to show it.
                host.Server("15140", "[{\"goodsId\":2001,\"goodsNum\":30}]");
                host.Frames(2);
                host.Tap("GUI_HeroDetailedInfoPanel/heroDetailedInfoItem/btnGetTheSoulTone");
                host.Frames(10);
                Assert.Contains("txtSoulStoneNum \"([FF0000]30[-]/50)\"", host.Show("GUI_GetSoulStone"));
                _Stop();
            }
        }

        [Fact]
        public void Call_a_hero_from_stones()
        {
            // Only the swordsman is owned; the mage exists only as 10 stones in the bag.
            using (GameHost host = _Start("[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":5,\"exprience\":0}]"))
            {
                // The bag also holds 30011, the swordsman's slot-0 item, which gives him the
                // can-forge mark.
                _Heroes(host, "[{\"goodsId\":2002,\"goodsNum\":10},{\"goodsId\":30011,\"goodsNum\":1}]");
                Assert.Contains("imgItem [2002]", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                // the can-forge mark: on the swordsman, who has his item in the bag, alone in the front row; not on the grey
                // mage to call, who takes his place in the list again
                host.Tap("GUI_HeroPanel/btnFront");
                host.Frames(5);
                Assert.Contains("imgItem [2001]", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                Assert.Contains("\n  isCan\n", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                host.Tap("GUI_HeroPanel/btnAll");
                host.Frames(5);
                Assert.Contains("imgItem [2002]", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                Assert.Contains("\n  isCan (inactive)\n", host.Show("GUI_HeroPanel/getPhalanx/item0"));
                // Tapping a hero who is not owned asks the server to call him.
                host.Tap("GUI_HeroPanel/getPhalanx/item0");
                Assert.Equal("<- Get_heroCmd {\"id\":2002}", host.LastSent("Get_heroCmd"));
                host.Server("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2002,\"tone\":1,\"star_level\":1,\"level\":1,\"exprience\":0}]");
                // The hero update comes before the call reply, which opens the new-hero panel.
                host.Server("Get_heroCmd", "{\"id\":[2002]}");
                host.Frames(10);
                Assert.Contains("txtInfo \"获得新英雄法师\"", host.Show("GUI_GetNewHeroPanel"));
                // quitting with it open: its close opens the hero's animation, as at any time
                Assert.DoesNotContain("Exception", _QuitLog(host));
                _Stop();
            }
        }
}
}
