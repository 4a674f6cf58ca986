/*
 * Checks the backpack and lottery panels, from the notification that opens each one to the packets
 * sent and the text shown. The constructor loads templates and the item and player managers. It
 * then feeds a player reply and a goods reply straight into ProtocolManager.Receive. Every test
 * therefore starts with goods 71 ×5, 2001 ×3, 60001 ×2 and 50001 ×4. Tests add their module, send
 * a show notification, run frames and tap panels by path. Sent packets are read through a cursor,
 * so each _Next call takes the next matching packet after the last one read.
 */
using System;
using System.IO;
using System.Threading;
using Basic.Managers;
using Basic.Net.Protocol;
using Host;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The backpack and the lotteries, from the modules the loading starts to the packets sent and the panels shown.
    public class BackpackTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this cursor starts at zero in every test.
        /// </summary>
        private readonly GameHost _host = new GameHost(TextWriter.Null);
        private int _read;

        public BackpackTests()
        {
            _host.Start();
            _host.Frames(2);
            ProtocolManager.instance.offlineSender = null;
            _host.WaitForLoginConnection();
            TPLManager.instance.InitWhenSimulator();
            ItemManager.instance.Init();
            PlayerManager.instance.Init();
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerLevel\":20,\"playerCoin\":1000,\"playerDiamond\":500}"));
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("15510", "[{\"goodsId\":71,\"goodsNum\":5},{\"goodsId\":2001,\"goodsNum\":3},{\"goodsId\":60001,\"goodsNum\":2},{\"goodsId\":50001,\"goodsNum\":4}]"));
        }

        /// <summary>
        /// The managers are cleared and the socket closed before the host is disposed.
        /// </summary>
        public void Dispose()
        {
            PlayerManager.instance.Clear();
            ItemManager.instance.Clear();
            SocketManager.instance.socket.Close(true);
            _host.Dispose();
        }

        // The next packet named cmd that the server got from the client.
        private string _Next(string cmd)
        {
            // The cursor is passed by ref so that NextSent can move it on, and a later call then
            // searches from there.
            return _host.NextSent(ref _read, cmd);
        }

        /// <summary>
        /// Two frames after the reply let the client handle it before the test asserts.
        /// </summary>
        private void _Reply(string cmd, string json)
        {
            _host.Server(cmd, json);
            _host.Frames(2);
        }

        /// <summary>
        /// The method counts only direct children named item* that are active themselves. For
        /// example, the backpack with the four starting goods gives 4. A path that is not found
        /// makes GameObject.Find return null, and the loop then throws.
        /// </summary>
        private static int _Shown(string path)
        {
            int n = 0;
            foreach (Transform t in GameObject.Find(path).transform)
            {
                n += t.gameObject.activeSelf && t.name.StartsWith("item") ? 1 : 0;
            }
            return n;
        }

        [Fact]
        public void The_backpack_lists_its_goods_by_type_and_a_tap_shows_the_tips()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            Facade.Instance.SendNotification("SHOW_BACKPACK");
            _host.Frames(2);
            // All four starting goods show. The chips button then leaves one, goods 2001, whose
            // count label reads 3.
            Assert.Equal(4, _Shown("GUI_BackPack/phalanx"));
            _host.Tap("GUI_BackPack/chipsBtn");
            _host.Frames(1);
            Assert.Equal(1, _Shown("GUI_BackPack/phalanx"));
            Assert.Contains("txtLabel \"3\"", _host.Show("GUI_BackPack/phalanx"));

            // Tapping the remaining slot opens the tips with that goods' name and its count of 3.
            _host.Tap("GUI_BackPack/phalanx/item0");
            string tips = _host.Show("GUI_GoodsDetailsPanel");
            Assert.Contains("nameLabel \"剑士魂石\"", tips);
            Assert.Contains("numLabel \"拥有3件\"", tips);
        }

        [Fact]
        public void Selling_from_the_tips_asks_how_many_sends_the_sale_and_closes_on_the_reply()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            Facade.Instance.SendNotification("SHOW_BACKPACK");
            _host.Frames(2);
            // The slot-clicked notification opens the tips for goods 50001 directly, with no tap.
            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", ItemManager.instance.GetGoods(50001));
            _host.Tap("GUI_GoodsDetailsPanel/btnSell");
            string sell = _host.Show("GUI_SellGoodsPanel");
            Assert.Contains("goodsName \"经验药水\"", sell);
            // The sale starts at 1 of the 4 owned, and the add button moves it to 2.
            Assert.Contains("sellNumLabel \"1/4\"", sell);
            _host.Tap("GUI_SellGoodsPanel/addNumBtn");
            Assert.Contains("sellNumLabel \"2/4\"", _host.Show("GUI_SellGoodsPanel"));
            _host.Tap("GUI_SellGoodsPanel/maxNumBtn");
            // The max button sets the count to all 4, for a total price of 40.
            Assert.Contains("totalPrice \"40\"", _host.Show("GUI_SellGoodsPanel"));

            _host.Tap("GUI_SellGoodsPanel/btnConfirm");
            // The confirm sends the max count, num 4.
            Assert.Equal("<- Sell_goodsCmd {\"goodsId\":50001,\"num\":4}", _Next("Sell_goodsCmd"));
            _Reply("Sell_goodsCmd", "{}");
            // The sale panel must be gone 30 frames after the reply.
            _host.Frames(30);
            Assert.Null(GameObject.Find("GUI_SellGoodsPanel"));
        }

        [Fact]
        public void A_material_shows_details_in_its_tips_which_list_the_equipment_it_forges()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            Facade.Instance.SendNotification("SHOW_BACKPACK");
            _host.Frames(2);
            // Goods 60001 gets a details button rather than a use button, and its description
            // lists the equipment it forges.
            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", ItemManager.instance.GetGoods(60001));
            Assert.Contains("useOrDetailsBtnLabel \"详情\"", _host.Show("GUI_GoodsDetailsPanel"));
            _host.Tap("GUI_GoodsDetailsPanel/useOrDetailsBtn");
            string detail = _host.Show("GUI_GoodsDetailDescription");
            Assert.Contains("nameLabel \"可锻造\"", detail);
            Assert.Contains("nameLabel \"装备2-1\"", detail);
        }

        [Fact]
        public void A_usable_item_shows_use_in_its_tips_and_sends_its_use()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            Facade.Instance.SendNotification("SHOW_BACKPACK");
            _host.Frames(2);
            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", ItemManager.instance.GetGoods(71));
            Assert.Contains("useOrDetailsBtnLabel \"使用\"", _host.Show("GUI_GoodsDetailsPanel"));
            _host.Tap("GUI_GoodsDetailsPanel/useOrDetailsBtn");
            // Using from the tips sends heroId 0 and one item.
            Assert.Equal("<- Use_goodsCmd {\"heroId\":0,\"goodsId\":71,\"useNum\":1}", _Next("Use_goodsCmd"));
            // The goods update to 4 arrives before the use reply, so the tips shown after the
            // reply read 4.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("15140", "[{\"goodsId\":71,\"goodsNum\":4}]"));
            _Reply("Use_goodsCmd", "{\"goodsId\":71}");
            Assert.Contains("numLabel \"拥有4件\"", _host.Show("GUI_GoodsDetailsPanel"));
        }

        [Fact]
        public void The_interstellar_merchant_asks_his_goods_lists_them_and_sells_one_for_soul_stones()
        {
            LotteryGoodsManager.Instance.Init();
            ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
            Facade.Instance.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
            // The returned request is not checked; the call only moves the cursor past it.
            _Next("GetInterstellarLotteryCmd");
            _Reply("GetInterstellarLotteryCmd", "{\"InterstellarLotteryList\":[{\"id\":4,\"goodsId\":4001,\"ifBought\":0}]}");
            string shop = _host.Show("GUI_InterstellarShop");
            Assert.Contains("txtItemName \"装备抽奖\"", shop);
            Assert.Contains("txtCostNum \"200\"", shop);

            // The first tap comes with no soul stones and only shows a hint. After 250 of goods
            // 4001 arrive, the same tap sends the purchase.
            _host.Tap("GUI_InterstellarShop/phalanx/item0/imgItemBg02");
            Assert.Equal("星魂不足", _host.LastHint());
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("15140", "[{\"goodsId\":4001,\"goodsNum\":250}]"));
            _host.Tap("GUI_InterstellarShop/phalanx/item0/imgItemBg02");
            // The purchase names the list entry's id 4, not its goodsId 4001.
            Assert.Equal("<- BuyLotteryGoodsCmd {\"goodsId\":4,\"isToturialLottery\":0}", _Next("BuyLotteryGoodsCmd"));
            LotteryGoodsManager.Instance.Clear();
        }

        [Fact]
        public void The_lottery_asks_its_data_draws_once_for_free_shows_the_goods_and_draws_again()
        {
            LotteryGoodsManager.Instance.Init();
            ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
            Facade.Instance.SendNotification("SHOW_LOTTERY");
            _Next("RequestLotteryDataCmd");
            // freeCount 3 makes the first draw free, and the time label shows 3 of 5.
            _Reply("RequestLotteryDataCmd", "{\"weeklyHeroId\":2001,\"freeCount\":3,\"goldTimestamp\":0,\"diamondTimestamp\":3600}");
            _host.Frames(20);
            string panel = _host.Show("GUI_Lottery_Panel/item0");
            Assert.Contains("m_labMoneyNum \"免费\"", panel);
            Assert.Contains("m_labTime \"今日免费3/5次\"", panel);

            _host.Tap("GUI_Lottery_Panel/item0/m_BuyBtn");
            Assert.Equal("<- BuyLotteryGoodsCmd {\"goodsId\":1,\"isToturialLottery\":0}", _Next("BuyLotteryGoodsCmd"));
            // The draw reply gives goods 71 ×2. The client then asks for the lottery data again,
            // and that request is consumed below.
            _Reply("BuyLotteryGoodsCmd", "{\"lotteryId\":1,\"Item\":[{\"goodid\":71,\"count\":2}]}");
            _Next("RequestLotteryDataCmd");
            _host.Frames(120);
            string goods = _host.Show("GUI_LotteryGoods_Panel");
            Assert.Contains("m_labName \"小经验药水\"", goods);
            Assert.Contains("Againtext \"再抽一次\"", goods);

            // The player is given 20000 coins before the draw-again button is tapped.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerCoin\":20000}"));
            _host.Tap("GUI_LotteryGoods_Panel/buttons/m_btnAgain");
            Assert.Equal("<- BuyLotteryGoodsCmd {\"goodsId\":1,\"isToturialLottery\":0}", _Next("BuyLotteryGoodsCmd"));
            LotteryGoodsManager.Instance.Clear();
        }

        [Fact]
        public void A_vip_9_player_gets_the_soul_lottery_whose_ten_draw_waits_for_vip_11_then_draws_ten_goods()
        {
            LotteryGoodsManager.Instance.Init();
            ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
            // At VIP 9 with 3000 diamonds, the soul lottery panel's item2 is the ten-draw.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerVipLevel\":9,\"playerDiamond\":3000}"));
            Facade.Instance.SendNotification("SHOW_LOTTERY");
            // The data reply is sent without reading the request first, so the request is still
            // ahead of the cursor.
            _Reply("RequestLotteryDataCmd", "{\"weeklyHeroId\":2001,\"freeCount\":0}");
            Assert.Contains("m_labName \"钻石十连抽\"", _host.Show("GUI_Lottery_Panel_Soul/item2"));
            // The weekly hero's preview shows while pressed, each time it is pressed.
            _host.Press("GUI_Lottery_Panel_Soul/item2/weeklyHero");
            Assert.Contains("heroName \"" + ItemManager.instance.GetGoodsEntity(2001).goods_name + "\"", _host.Show("GUI_Lottery_Hero_Show"));
            _host.Release("GUI_Lottery_Panel_Soul/item2/weeklyHero");
            Assert.Null(GameObject.Find("GUI_Lottery_Hero_Show"));
            _host.Press("GUI_Lottery_Panel_Soul/item2/weeklyHero");
            Assert.Contains("heroName \"" + ItemManager.instance.GetGoodsEntity(2001).goods_name + "\"", _host.Show("GUI_Lottery_Hero_Show"));
            _host.Release("GUI_Lottery_Panel_Soul/item2/weeklyHero");
            // item2 is tapped and given two frames before its buy button. At VIP 9 the buy only
            // shows the VIP 11 alert.
            _host.Tap("GUI_Lottery_Panel_Soul/item2");
            _host.Frames(2);
            _host.Tap("GUI_Lottery_Panel_Soul/item2/m_BuyBtn");
            Assert.Contains("VIP11才可十连抽", _host.Show("GUI_Alert"));

            // At VIP 11 the same button sends purchase 3.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerVipLevel\":11,\"playerDiamond\":3000}"));
            _host.Tap("GUI_Lottery_Panel_Soul/item2/m_BuyBtn");
            Assert.Equal("<- BuyLotteryGoodsCmd {\"goodsId\":3,\"isToturialLottery\":0}", _Next("BuyLotteryGoodsCmd"));
            // The reply's ten identical items are built with Enumerable.Repeat and joined by
            // commas. After 150 frames all ten must be shown.
            _Reply("BuyLotteryGoodsCmd", "{\"lotteryId\":3,\"Item\":[" + string.Join(",", System.Linq.Enumerable.Repeat("{\"goodid\":71,\"count\":1}", 10)) + "]}");
            _host.Frames(150);
            Assert.Equal(10, _Shown("GUI_LotteryGoods_Panel/m_GoodsBox"));
            Assert.Contains("Againtext \"再抽十次\"", _host.Show("GUI_LotteryGoods_Panel"));
            LotteryGoodsManager.Instance.Clear();
        }

        [Fact]
        public void Where_an_item_comes_from_shows_its_name_and_count_and_no_source_when_no_turn_drops_it()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            // Goods 2001 has no turn that drops it, so the panel shows its name and count of 3
            // with its show child active. Close must then remove the panel.
            Facade.Instance.SendNotification("SHOW_GOODS_FROM_PANEL", 2001);
            _host.Frames(2);
            string from = _host.Show("GUI_AFromGoods");
            Assert.Contains("goodsNameLabel \"剑士魂石\"", from);
            Assert.Contains("goodsNumLabel \"拥有3件\"", from);
            Assert.True(GameObject.Find("GUI_AFromGoods/show").activeSelf);
            _host.Tap("GUI_AFromGoods/btnClose");
            _host.Frames(2);
            Assert.Null(GameObject.Find("GUI_AFromGoods"));
        }

        [Fact]
        public void Where_an_item_comes_from_lists_the_turn_that_drops_it_and_a_tap_goes_to_that_turn()
        {
            // BookManager is set up so goods 60001 can be traced to the turn that drops it, and it
            // is cleared again at the end.
            BookManager.instance.Init();
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            Facade.Instance.SendNotification("SHOW_GOODS_FROM_PANEL", 60001);
            _host.Frames(2);
            Assert.Contains("desc \"第1章 普通\"", _host.Show("GUI_AFromGoods/phalanx/item0"));
            // Tapping the source row opens the battle panel with that turn's title and the finger
            // guide active.
            _host.Tap("GUI_AFromGoods/phalanx/item0/bg");
            _host.Frames(10);
            Assert.Contains("labelTitle \"Forest\"", _host.Show("GUI_BattlePanel"));
            Assert.True(GameObject.Find("GUI_BattlePanel/goFinger").activeSelf);
            BookManager.instance.Clear();
        }

        [Fact]
        public void An_exp_item_given_to_a_chosen_hero_is_sent_for_that_hero_when_the_list_closes()
        {
            HeroManager.instance.Init();
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerLevel\":10}"));
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            ModuleManager.instance.AddAdditionalModule(typeof(HeroModule));
            // The player is at level 10 and hero 2001 is at level 5, the level the hero list must
            // show.
            _Reply("Update_heroCmd", "[{\"player_id\":1,\"pet_id\":2001,\"tone\":1,\"star_level\":2,\"level\":5,\"exprience\":0}]");
            Facade.Instance.SendNotification("SHOW_BACKPACK");
            _host.Frames(2);
            // item3 is the fourth starting goods, 50001, which is usable and opens the hero list.
            _host.Tap("GUI_BackPack/phalanx/item3");
            Assert.Contains("useOrDetailsBtnLabel \"使用\"", _host.Show("GUI_GoodsDetailsPanel"));
            _host.Tap("GUI_GoodsDetailsPanel/useOrDetailsBtn");
            _host.Frames(30);
            Assert.Contains("levelLabel \"5\"", _host.Show("GUI_ChooseHeroPanel"));

            // Choosing the hero sends nothing yet. The use for heroId 2001 is sent only when the
            // list closes.
            _host.Tap("GUI_ChooseHeroPanel/scroll/heros/item0/bg");
            _host.Tap("GUI_ChooseHeroPanel/closeBtn");
            Assert.Equal("<- Use_goodsCmd {\"heroId\":2001,\"goodsId\":50001,\"useNum\":1}", _Next("Use_goodsCmd"));
            HeroManager.instance.Clear();
        }

        [Fact]
        public void The_soul_box_turns_its_light_round_six_slots_and_stops_on_one_then_closes()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
            Facade.Instance.SendNotification("SHOW_SOULBOX");
            // After 60 frames the six slots show. GameObject.Find returns only active objects, so
            // exactly one slot must have an active effect child.
            _host.Frames(60);
            Assert.Equal(6, _Shown("GUI_SoulBox_Panel/phalanxBox"));
            int lit = 0;
            for (int i = 0; i < 6; i++)
            {
                lit += GameObject.Find("GUI_SoulBox_Panel/phalanxBox/item" + i + "/effect") != null ? 1 : 0;
            }
            Assert.Equal(1, lit);
            _host.Tap("GUI_SoulBox_Panel/btnEnter");
            _host.Frames(2);
            Assert.Null(GameObject.Find("GUI_SoulBox_Panel"));
        }

        [Fact]
        public void A_box_used_from_the_tips_opens_its_panel_sends_the_use_and_lands_on_the_reply_award()
        {
            // This test loads the full templates with Init rather than InitWhenSimulator, and
            // clears them at the end.
            TPLManager.instance.Init();
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            // Two boxes of goods 80001 are added so the tips can use one and the panel shows a
            // count of 2.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("15140", "[{\"goodsId\":80001,\"goodsNum\":2}]"));
            Facade.Instance.SendNotification("SHOW_BACKPACK");
            _host.Frames(2);
            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", ItemManager.instance.GetGoods(80001));
            _host.Tap("GUI_GoodsDetailsPanel/useOrDetailsBtn");
            _host.Frames(2);
            Assert.Contains("txtBoxCount \"2\"", _host.Show("GUI_BoxLotteryPanel"));
            // Slots are reached by their clone names, which carry an index, for example
            // conItem(Clone)3.
            Assert.Contains("txtCount \"500\"", _host.Show("GUI_BoxLotteryPanel/items/conItem(Clone)3"));
            Assert.Equal(2001, GameObject.Find("GUI_BoxLotteryPanel/imgHero").GetComponent<HeroAnimationWatcher>().currentHeroId);
            Assert.Contains("imgIcon [2002]", _host.Show("GUI_BoxLotteryPanel/items/conItem(Clone)21"));

            _host.Tap("GUI_BoxLotteryPanel/btnUse");
            // The use button sends a single box use with heroId 0.
            Assert.Equal("<- Use_goodsCmd {\"heroId\":0,\"goodsId\":80001,\"useNum\":1}", _Next("Use_goodsCmd"));
            _Reply("Open_box_resultCmd", "{\"results\":[{\"goodsId\":2001,\"num\":3}]}");
            // After the box result names goods 2001 ×3 and 600 frames run, the pointer rests on
            // slot 5 and not slot 4. The awards hold 2001, touch is enabled again, and the award
            // shows 3.
            _host.Frames(600);
            Assert.True(GameObject.Find("GUI_BoxLotteryPanel/items/conItem(Clone)5/imgNonius").GetComponent<UISprite>().enabled);
            Assert.False(GameObject.Find("GUI_BoxLotteryPanel/items/conItem(Clone)4/imgNonius").GetComponent<UISprite>().enabled);
            Assert.Equal(2001, (Facade.Instance.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy).awards[0].goodsId);
            Assert.False(UICamera.disableTouch);
            Assert.Contains("txtCount \"3\"", _host.Show("GUI_BoxLotteryPanel/awardPhalanx/item0"));
            // The panel is closed by notification before the templates are cleared.
            Facade.Instance.SendNotification("HIDE_BOX_LOTTERY_PANEL");
            TPLManager.instance.Clear();
        }
    }
}
