/*
 * Drives the game's shop features end to end inside a GameHost. Each test registers a module and
 * triggers it with a notification or a tap. It then checks the request the client sent, feeds the
 * server's reply, and reads the panel's rendered text or the last hint. xUnit builds a new
 * instance for every test, so the constructor and Dispose run around each one: the host starts,
 * the login connection is awaited, the managers are initialised, and a player is pushed in before
 * any test code runs. _Next reads sent packets through a cursor held on the instance. _Reply
 * pushes a reply and then runs frames so panels are redrawn before the assertions.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Basic.Managers;
using Basic.Net.Protocol;
using Host;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The shops, the diamond recharge and the super lottery, from their modules to the packets sent and the panels shown.
    public class ShopTests : IDisposable
    {
        /// <summary>
        /// Logs to TextWriter.Null, so nothing is printed during tests. The host runs the game
        /// loop, records the lines the server side received and performs the taps.
        /// </summary>
        private readonly GameHost _host = new GameHost(TextWriter.Null);

        public ShopTests()
        {
            _host.Start();
            // Two frames let the started game run its first updates before the login connection is
            // awaited.
            _host.Frames(2);
            ProtocolManager.instance.offlineSender = null;
            _host.WaitForLoginConnection();
            // Tables are loaded before the managers below are initialised. The tests then expect
            // names such as item 101's and commodity 901's to be resolved on the panels.
            TPLManager.instance.InitWhenSimulator();
            ItemManager.instance.Init();
            PlayerManager.instance.Init();
            ShopGoodsManager.instance.Init();
            ShopBossSpeakManager.Instance.Init();
            ShopProductIdManager.instance.Init();
            VipIntroductionManager.Instance.Init();
            // Kept false so a recharge is not answered as paid. The recharge test asserts the
            // resulting unpaid hint.
            PaySdk.answerPaidForTest = false;
            // Reply 13001 sets the player every test starts from: level 20, 1000 coins and 500
            // diamonds. The 500 covers the 60-diamond refresh until a later update lowers the
            // diamonds to 5.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerLevel\":20,\"playerCoin\":1000,\"playerDiamond\":500}"));
        }

        /// <summary>
        /// Runs after every test. The managers are cleared so no player, item or goods data carries
        /// into the next test's constructor, and the socket is closed before the host is disposed.
        /// </summary>
        public void Dispose()
        {
            ShopGoodsManager.instance.Clear();
            PlayerManager.instance.Clear();
            ItemManager.instance.Clear();
            SocketManager.instance.socket.Close(true);
            _host.Dispose();
        }

        /// <summary>
        /// Cursor into the host's sent packets, passed by reference so NextSent can move it. It
        /// starts at zero in each test because each test gets a fresh instance.
        /// </summary>
        private int _read;

        // The next packet that the server got from the client, the game's start-up requests left out.
        private string _Next(string cmd)
        {
            return _host.NextSent(ref _read, cmd);
        }

        private void _Reply(string cmd, string json)
        {
            _host.Server(cmd, json);
            // The two frames after the server's reply let the client handle it and redraw its
            // panels before the caller asserts on them.
            _host.Frames(2);
        }

        [Fact]
        public void Super_lottery_opens_from_the_town_bar_on_its_state_and_takes_a_bet_of_three_numbers()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(SuperLotteryModule));
            // The town bar is built by hand under the 2D UI layer, layout component first, then
            // the bar itself; two frames let it start.
            GameObject bar = new GameObject("TownTopBar");
            bar.transform.parent = Scene.Instance.uiLayer2D;
            bar.AddComponent<Layout_TownTopBar>();
            bar.AddComponent<TownTopBar>();
            _host.Frames(2);
            // State 0 from the closed check leaves the bar's lottery button shown.
            _Reply("Send_superlottery_is_closeCmd", "{\"state\":0}");
            Assert.True(GameObject.Find("TownTopBar/btnSuperLottery").activeSelf);

            // Opening first asks for the state. State 0 then leads to the info request and to
            // Open_superlotteryCmd with isOpen 1, which closing the panel answers with isOpen 0 at
            // the end.
            _host.Tap("TownTopBar/btnSuperLottery");
            _Next("Send_superlottery_stateCmd");
            _Reply("Send_superlottery_stateCmd", "{\"state\":0}");
            _Next("Get_superlottery_infoCmd");
            Assert.Equal("<- Open_superlotteryCmd {\"isOpen\":1}", _Next("Open_superlotteryCmd"));
            // The info reply fills the jackpot label from all_bonus, and a later bonus push alone
            // updates it: 5000, then 6000.
            _Reply("Get_superlottery_infoCmd", "{\"my_bet_lists\":[{\"bet_list\":[1,2,3]}],\"all_bonus\":5000,\"canBuy\":1}");
            Assert.Contains("txtAllBounds \"5000\"", _host.Show("GUI_SuperLotteryPanel"));
            _Reply("Get_superlottery_bonusCmd", "{\"all_bonus\":6000}");
            Assert.Contains("txtAllBounds \"6000\"", _host.Show("GUI_SuperLotteryPanel"));

            // Items are numbered from zero and stand for the number plus one, so item3, item5 and
            // item9 become the bet 4, 6, 10 sent below. The fourth tap is refused with the
            // three-numbers hint and leaves the bet as it was.
            _host.Tap("GUI_SuperLotteryPanel/phalanx/item3");
            _host.Tap("GUI_SuperLotteryPanel/phalanx/item5");
            _host.Tap("GUI_SuperLotteryPanel/phalanx/item9");
            _host.Tap("GUI_SuperLotteryPanel/phalanx/item0");
            Assert.Equal("每注只能选3个号码", _host.LastHint());
            _host.Tap("GUI_SuperLotteryPanel/btnProstrate");
            Assert.Equal("<- Send_superlottery_betCmd {\"current_bet_list\":[4,6,10]}", _Next("Send_superlottery_betCmd"));
            // canBuy 0 in the bet reply disables the bet button. The new bet appears in the bet
            // area by keys such as [superlottery_10].
            _Reply("Send_superlottery_betCmd", "{\"my_bet_lists\":[{\"bet_list\":[1,2,3]},{\"bet_list\":[4,6,10]}],\"canBuy\":0}");
            string panel = _host.Show("GUI_SuperLotteryPanel/goSuperLotteryBetParent");
            Assert.Contains("[superlottery_10]", panel);
            Assert.False(GameObject.Find("GUI_SuperLotteryPanel/btnProstrate").GetComponent<UIButton>().isEnabled);

            // Closing sends isOpen 0, and two frames later the panel object is gone.
            _host.Tap("GUI_SuperLotteryPanel/btnClose");
            Assert.Equal("<- Open_superlotteryCmd {\"isOpen\":0}", _Next("Open_superlotteryCmd"));
            _host.Frames(2);
            Assert.Null(GameObject.Find("GUI_SuperLotteryPanel"));
        }

        [Fact]
        public void Super_lottery_drawn_shows_the_bets_by_matches_and_claims_the_reward_once()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(SuperLotteryModule));
            // State 1 means the draw is done, so the module asks for the result instead of the
            // info.
            _Reply("Send_superlottery_stateCmd", "{\"state\":1}");
            _Next("Get_superlottery_resultCmd");
            // Bet 1,2,3 matches all of the results 1,2,3, and bet 1,9,12 matches one, giving one
            // first and one third reward. canGetReward 1 enables the claim button.
            _Reply("Get_superlottery_resultCmd", "{\"canGetReward\":1,\"my_bet_lists\":[{\"bet_list\":[1,2,3]},{\"bet_list\":[1,9,12]}],\"results\":[1,2,3],\"rewards\":[4001,-1]}");
            string result = _host.Show("GUI_SuperLotteryResultPanel");
            Assert.Contains("txtFirstReward \"1\"", result);
            Assert.Contains("txtThirdReward \"1\"", result);
            Assert.True(GameObject.Find("GUI_SuperLotteryResultPanel/btnGetReward").GetComponent<UIButton>().isEnabled);

            _host.Tap("GUI_SuperLotteryResultPanel/btnGetReward");
            _Next("Get_superlottery_rewardCmd");
            // result 0 with goodsId 4001 names the item in the hint and disables the button, so
            // the reward is claimed only once.
            _Reply("Get_superlottery_rewardCmd", "{\"result\":0,\"goodsId\":4001}");
            Assert.Equal("领取了剑士魂石", _host.LastHint());
            Assert.False(GameObject.Find("GUI_SuperLotteryResultPanel/btnGetReward").GetComponent<UIButton>().isEnabled);

            // Help opens the rule panel over the result panel; its close removes the rule panel
            // after two frames.
            _host.Tap("GUI_SuperLotteryResultPanel/btnHelp");
            Assert.Contains("每注选3个号码", _host.Show("GUI_SuperLotteryRulePanel"));
            _host.Tap("GUI_SuperLotteryRulePanel/btnClose");
            _host.Frames(2);
            Assert.Null(GameObject.Find("GUI_SuperLotteryRulePanel"));
        }

        [Fact]
        public void The_shop_asks_for_its_goods_lists_them_and_its_keeper_speaks()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            // The notification carries the shop type; NORMAL is sent to the server as shopType 1.
            Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.NORMAL);
            _host.Frames(2);
            Assert.Equal("<- Get_shop_commodityCmd {\"shopType\":1}", _Next("Get_shop_commodityCmd"));
            // The reply lists commodity 101 with count 1 and 102 with count 3. The panel shows the
            // shop's name, the item name, the x3 count, a price and the keeper's greeting.
            _Reply("Get_shop_commodityCmd", "{\"shopType\":1,\"refreshNum\":0,\"updateTime\":21,\"commodities\":[{\"commodityId\":101,\"count\":1,\"cost\":500,\"buyTimes\":0},{\"commodityId\":102,\"count\":3,\"cost\":50,\"buyTimes\":0}]}");
            string shop = _host.Show("GUI_ShopPanel");
            Assert.Contains("m_lapShopName \"杂货铺\"", shop);
            Assert.Contains("commodityName \"剑士魂石\"", shop);
            Assert.Contains("goodsNum \"x3\"", shop);
            Assert.Contains("price \"40\"", shop);
            Assert.Contains("txtSpeak \"欢迎光临，看看有什么需要的吧！\"", shop);
        }

        [Fact]
        public void Buying_asks_for_confirmation_before_the_request_and_a_refresh_asks_first_too()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.NORMAL);
            _Reply("Get_shop_commodityCmd", "{\"shopType\":1,\"refreshNum\":1,\"updateTime\":21,\"commodities\":[{\"commodityId\":101,\"count\":1,\"cost\":500,\"buyTimes\":0}]}");

            // The tip button opens the commodity tip, and fifteen frames let it appear before its
            // buy button is tapped. Buying shows a confirmation first, and only the confirmation's
            // buy button sends the request with the commodity id and a count of 1.
            _host.Tap("GUI_ShopPanel/m_PhalanxBox/item0/TipShowBtn");
            _host.Frames(15);
            _host.Tap("GUI_ShopCommodityTip/btnBuy");
            Assert.Contains("确定购买剑士魂石吗？", _host.Show("GUI_BuyConfirmPanel"));
            _host.Tap("GUI_BuyConfirmPanel/btnBuy");
            Assert.Equal("<- Buy_shop_commodityCmd {\"commodityId\":101,\"commodityNum\":1}", _Next("Buy_shop_commodityCmd"));

            // refreshNum 1 from the reply appears in the refresh alert together with the
            // 60-diamond cost; OK sends the refresh for shopType 1.
            _host.Tap("GUI_ShopPanel/RefreshBtn");
            Assert.Contains("花费60钻石刷新商品？今天已刷新1次", _host.Show("GUI_Alert"));
            _host.Tap("GUI_Alert/btnOK");
            Assert.Equal("<- Refresh_shop_commodityCmd {\"shopType\":1}", _Next("Refresh_shop_commodityCmd"));
            // too few diamonds: the alert leads to the diamond shop, whose goods leave the shop's count as it was
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerDiamond\",\"value\":5}"));
            // With 5 diamonds, the first OK confirms the cost and the second OK answers the
            // too-few-diamonds alert. The diamond shop's goods reply, shopType 9, follows.
            _host.Tap("GUI_ShopPanel/RefreshBtn");
            _host.Tap("GUI_Alert/btnOK");
            _host.Tap("GUI_Alert/btnOK");
            _Reply("Get_shop_commodityCmd", "{\"shopType\":9,\"commodities\":[]}");
            _host.Tap("GUI_ShopPanel/RefreshBtn");
            Assert.Contains("花费60钻石刷新商品？今天已刷新1次", _host.Show("GUI_Alert"));
        }

        [Fact]
        public void A_diamond_recharge_gets_an_order_id_and_the_billing_stand_in_leaves_it_unpaid()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            // SHOW_DIAMONDSHOP takes no shop type, yet the request asks for shopType 9.
            Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
            Assert.Equal("<- Get_shop_commodityCmd {\"shopType\":9}", _Next("Get_shop_commodityCmd"));
            // Commodity 901 at cost 6 shows as 60 diamonds with a price of 6 and 60 more given.
            // While the buy list is shown, the change button reads as the VIP view.
            _Reply("Get_shop_commodityCmd", "{\"shopType\":9,\"commodities\":[{\"commodityId\":901,\"count\":1,\"cost\":6,\"buyTimes\":0}]}");
            Assert.Contains("m_labDiamondName \"60钻石\"", _host.Show("GUI_ShopBuyDiamondPanel"));
            Assert.Contains("m_labPrice \"6\"\n        m_labIntro \"额外赠送60钻石", _host.Show("GUI_ShopBuyDiamondPanel"));
            Assert.Contains("m_labChangeBtn \"查看VIP\"", _host.Show("GUI_ShopBuyDiamondPanel"));

            // Buying first asks the server for an order id. Once the id comes back, the payment is
            // not answered as paid, and the not-completed, nothing-charged hint follows.
            _host.Tap("GUI_ShopBuyDiamondPanel/m_UIBuy/m_PhalanxBox/item0/m_btnBuy");
            Assert.Equal("<- Get_recharge_order_idCmd {\"commodityId\":901}", _Next("Get_recharge_order_idCmd"));
            _Reply("Get_recharge_order_idCmd", "{\"commodityId\":901,\"orderId\":\"A-1\"}");
            Assert.Equal("充值未完成，没有扣款", _host.LastHint());

            // a month card still running is not bought again; a VIP 5 of 1400 recharged diamonds needs 600 more for VIP 6, his VIP pages open on VIP 5
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerVipLevel\":5,\"playerVIPExp\":1400,\"vipTime\":" + int.MaxValue + "}"));
            // The 13001 above sets vipTime to int.MaxValue, so the month card's end lies past any
            // clock value. Commodity 903 is the month card the next tap tries to buy.
            _Reply("Get_shop_commodityCmd", "{\"shopType\":9,\"commodities\":[{\"commodityId\":903,\"count\":1,\"cost\":25,\"buyTimes\":0}]}");
            _host.Tap("GUI_ShopBuyDiamondPanel/m_UIBuy/m_PhalanxBox/item0/m_btnBuy");
            Assert.Equal("月卡还在有效期内，无需重复购买", _host.LastHint());
            // No request names 903, because the month-card check stops the purchase before an
            // order id is asked.
            Assert.DoesNotContain(_host.server.lines, l => l.Contains("\"commodityId\":903"));
            Assert.Contains("m_labNeedDiamondNum \"600\"", _host.Show("GUI_ShopBuyDiamondPanel"));
            // the open page follows the player's updates: 1700 of VIP 5's 1000 to VIP 6's 2000
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerVIPExp\",\"value\":1700}"));
            Assert.Contains("m_labNeedDiamondNum \"300\"", _host.Show("GUI_ShopBuyDiamondPanel"));
            // 1700 is 700 into the 1000 between VIP 5 and VIP 6, so the slider reads 0.7, compared
            // to three decimal places.
            Assert.Equal(0.7f, GameObject.Find("GUI_ShopBuyDiamondPanel/m_VipSlider").GetComponent<UISlider>().value, 3);

            // The change button swaps the buy list for the VIP pages, which open on the player's
            // level, 5.
            _host.Tap("GUI_ShopBuyDiamondPanel/m_btnChange");
            Assert.Contains("m_labInformation \"VIP5 特权\"", _host.Show("GUI_ShopBuyDiamondPanel/m_UIInformation"));
        }

        [Fact]
        public void Diamonds_buy_stamina_from_its_panel_and_coins_from_the_exchange_request()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            // a VIP 5 buys his 5th of 7
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13001", "{\"playerId\":1,\"playerDiamond\":500,\"playerVipLevel\":5,\"playerexchangePs\":4}"));
            Pool.GetUI("GUI_ExchangePhyStrength");
            _host.Frames(2);
            // Four exchanges already done show as 4/7, and the fifth costs 400 diamonds.
            Assert.Contains("txtContent \"今日已兑换4/7次\"", _host.Show("GUI_ExchangePhyStrength"));
            Assert.Contains("txtDiamiond \"400\"", _host.Show("GUI_ExchangePhyStrength"));
            _host.Tap("GUI_ExchangePhyStrength/btnOK");
            // The exchange request carries no fields. The count update 13018 comes before the
            // reply, and the reply brings the 120-stamina hint.
            Assert.Equal("<- Phy_strength_exchangeCmd {}", _Next("Phy_strength_exchangeCmd"));
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerexchangePs\",\"value\":5}"));
            _Reply("Phy_strength_exchangeCmd", "{}");
            Assert.Equal("获得120体力", _host.LastHint());

            Facade.Instance.SendNotification("COIN_EXCHANGE");
            _Next("Coin_exchangeCmd");
            // COIN_EXCHANGE sends the request with no panel. is_crit 2 shows in the hint as a
            // double crit along with the coins gained.
            _Reply("Coin_exchangeCmd", "{\"lastTimes\":1,\"is_crit\":2}");
            Assert.Equal("2倍暴击！获得22000铜钱", _host.LastHint());
        }

        [Fact]
        public void The_mystery_shop_counts_down_the_hour_it_stays_and_its_keeper_speaks_of_sold_out_goods()
        {
            MysteryShopTimeManager.Instance.Init();
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            // now - 600 puts the shop's start ten minutes back, so 50:00 of its hour remains. The
            // pattern also accepts 49:xx once a second has passed.
            long now = TimeManager.instance.GetTimeInterval(0);
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("15514", "{\"shops\":[{\"shopType\":2,\"time\":" + (now - 600) + "}]}"));
            Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.MYSTERY);
            _Reply("Get_shop_commodityCmd", "{\"shopType\":2,\"refreshNum\":0,\"updateTime\":21,\"commodities\":[{\"commodityId\":101,\"count\":0,\"cost\":500,\"buyTimes\":1}]}");
            Assert.Matches("txtUpdateTime \"剩余00:(49|50):[0-9]{2}\"", _host.Show("GUI_ShopPanel"));

            // Item 101 has count 0 and one buy, so tapping it makes the keeper speak of goods
            // selling fast.
            _host.Tap("GUI_ShopPanel/m_PhalanxBox/item0/TipShowBtn");
            Assert.Contains("txtSpeak \"好东西总是卖得很快。\"", _host.Show("GUI_ShopPanel"));
            // The mystery timer manager is cleared here because Dispose clears only the goods,
            // player and item managers.
            MysteryShopTimeManager.Instance.Clear();
        }

        [Fact]
        public void The_top_bar_opens_the_fourth_coin_exchange_whose_button_sends_13101_and_whose_cancel_closes_it()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            // Three exchanges done and VIP 5 are set before the bar is built. The panel therefore
            // opens on the fourth exchange: 40 diamonds for 13000 coins, out of 30 allowed at this
            // VIP level.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerexchangeCoin\",\"value\":3}"));
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerVipLevel\",\"value\":5}"));
            GameObject bar = new GameObject("TownTopBar");
            bar.transform.parent = Scene.Instance.uiLayer2D;
            bar.AddComponent<Layout_TownTopBar>();
            bar.AddComponent<TownTopBar>();
            _host.Frames(2);
            _host.Tap("TownTopBar/btnAddCoin");
            _host.Frames(2);
            string panel = _host.Show("GUI_ExchangeCoin");
            Assert.Contains("txtDiamond \"40\"", panel);
            Assert.Contains("txtCoin \"13000\"", panel);
            Assert.Contains("txtContent \"今日已兑换3/30次\"", panel);

            _host.Tap("GUI_ExchangeCoin/btnOK");
            Assert.Equal("<- Coin_exchangeCmd {}", _Next("Coin_exchangeCmd"));
            // is_crit 1 is no crit, so the hint shows the plain 13000.
            _Reply("Coin_exchangeCmd", "{\"lastTimes\":3,\"is_crit\":1}");
            Assert.Equal("获得13000铜钱", _host.LastHint());
            // The count update to 4 redraws the open panel, whose coin number stays 13000.
            ProtocolManager.instance.Receive(ProtocolCodec.BuildReply("13018", "{\"name\":\"playerexchangeCoin\",\"value\":4}"));
            panel = _host.Show("GUI_ExchangeCoin");
            Assert.Contains("txtContent \"今日已兑换4/30次\"", panel);
            Assert.Contains("txtCoinNum \"13000\"", panel);

            // Cancel closes the panel, and thirty frames let the close finish before the object is
            // checked gone.
            _host.Tap("GUI_ExchangeCoin/btnCancel");
            _host.Frames(30);
            Assert.Null(GameObject.Find("GUI_ExchangeCoin"));
        }
    }
}
