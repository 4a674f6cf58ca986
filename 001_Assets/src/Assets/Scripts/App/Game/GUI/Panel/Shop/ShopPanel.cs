/*
 * Drives the main shop window for several shop types. Setting ShopTYPE styles the window for that
 * type, may raise the rubbish-goods panel or the countdown timer, and asks for that shop's goods.
 * UpdateShop draws them only once the panel has finished init and the data has arrived, whichever
 * of the two comes last. NORMAL, MYSTERY and BLACK shops also push a town UI state, which _Dispose
 * pops. Refresh clicks price the refresh from the shop type and refresh count, confirm through an
 * alert, and then send REFRESH_SHOP_COMMODITY.
 */
using Basic.Managers;
using UnityEngine;

public class ShopPanel : Panel
{
    /// <summary>
    /// Boss sprite names per shop type: MYSTERY and BLACK share one, and NORMAL and unlisted types
    /// use SHOP_NONE.
    /// </summary>
    const string SHOP_NONE = "shop_head";
    const string SHOP_GUILD = "shop_head_guild";
    const string SHOP_EXPEDITION = "shop_head_crusade";
    const string SHOP_PVP = "shop_head_PVP";
    const string SHOP_MYSTERY = "shop_head_secret";

    Layout_ShopPanel _mLayout;
    Layout_ShopPanel _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = this.GetComponent<Layout_ShopPanel>();
            }

            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.btnClose; } }

    public UIButton btnWebClose { get { return _layout.btnWebClose; } }

    public UIButton RefreshBtn { get { return _layout.RefreshBtn; } }

    public PhalanxBox m_PhalanxBox { get { return _layout.m_PhalanxBox; } }
    public UILabel m_lapShopName { get { return _layout.m_lapShopName; } }
    public UISprite m_spBoss { get { return _layout.m_spBoss; } }
    public UISprite m_spCurrencyType { get { return _layout.m_spCurrencyType; } }
    public UILabel m_labCurrencyNum { get { return _layout.m_labCurrencyNum; } }
    public UISprite m_spCurrencyBg { get { return _layout.m_spCurrencyBg; } }
    public UILabel m_labUpdateTime { get { return _layout.m_labUpdateTime; } }
    public UpdateMystreyShopTime _mystreyShop = null;
    /// <summary>
    /// Timer component on this object, fetched through Pool on first use and cached;
    /// _ChangeShopType enables it only in the VIP-gated MYSTERY and BLACK cases.
    /// </summary>
    public UpdateMystreyShopTime m_UpdateMystreyShop
    {
        get
        {
            if (null == _mystreyShop)
            {
                _mystreyShop = Pool.GetComponent<UpdateMystreyShopTime>(this.gameObject);
            }
            return _mystreyShop;
        }
    }
    public GameObject m_objSpeak { get { return _layout.m_objSpeak; } }
    private ShopBossSpeakControl _bossSpeakControl = null;
    /// <summary>
    /// Looks up the child named Speak on first use and caches its speak control, so that child must
    /// exist when the boss first speaks.
    /// </summary>
    public ShopBossSpeakControl m_BossSpeakControl
    {
        get
        {
            if (null == _bossSpeakControl)
            {
                Transform children = UIUtil.GetChildByName<Transform>(this.gameObject, "Speak");
                GameObject childrenGo = children.gameObject;
                _bossSpeakControl = Pool.GetComponent<ShopBossSpeakControl>(childrenGo);
            }

            return _bossSpeakControl;
        }
    }
    public UIScrollView m_ScrollView { get { return _layout.m_ScrollView; } }
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;

        Pool.GetComponent<UIEventListener>(RefreshBtn).onClick += _OnRefresh;

        Pool.GetComponent<UIEventListener>(m_spBoss).onClick += _OnClickBoss;

        m_ScrollView.ResetPosition();

        // _isFirstOpen makes the first UpdateShop show the boss greeting, and _isInited is half of
        // the condition for pushing the town UI state.
        _isFirstOpen = true;
        _isInited = true;

        // The web close button may be unset, so it is hidden only if present, which leaves the
        // normal close button as the visible exit.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);
    }

    /// <summary>
    /// 初始化完成
    /// </summary>
    protected override void _Inited()
    {
        // Marks the panel ready. If the data arrived earlier, UpdateShop returned early at that
        // point, so the draw happens here instead.
        _openShop = true;
        if (_openShop && _getServerDataDone)
            UpdateShop();
    }

    void _CheckShowTownUIBar()
    {
        // Called from the ShopTYPE setter and pushes only when _Init has already run, so a type
        // set before init pushes nothing.
        if (_isInited == true && _isTypeSet == true)
        {
            if (shopType == ShopCommodity.ShopType.NORMAL || shopType == ShopCommodity.ShopType.MYSTERY || shopType == ShopCommodity.ShopType.BLACK)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
            }
        }
    }
    /// <summary>
    /// 商店类型
    /// </summary>
    ShopCommodity.ShopType shopType;
    /// <summary>
    /// Setting the type restyles the window and re-requests data, then marks the type as set so
    /// that _CheckShowTownUIBar can push the state.
    /// </summary>
    public ShopCommodity.ShopType ShopTYPE
    {
        set
        {
            shopType = value;
            _ChangeShopType();
            _isTypeSet = true;
            _CheckShowTownUIBar();
        }
        get
        {
            return shopType;
        }
    }

    /// <summary>
    /// 第一次开启窗口，显示商人对话
    /// </summary>
    bool _isFirstOpen;
    /// <summary>
    /// 显示商店
    /// </summary>
    bool _openShop;
    /// <summary>
    /// 是否得到商店数据
    /// </summary>
    bool _getServerDataDone;

    /// <summary>
    /// 是否初始化完成
    /// </summary>
    bool _isInited;

    /// <summary>
    /// 是否设置了类型
    /// </summary>
    bool _isTypeSet;

    /// <summary>
    /// 改变商店类型
    /// </summary>
    void _ChangeShopType()
    {
        //显示垃圾物品
        if (this.shopType == ShopCommodity.ShopType.NORMAL || this.shopType == ShopCommodity.ShopType.MYSTERY || this.shopType == ShopCommodity.ShopType.BLACK)
        {
            // NORMAL, MYSTERY and BLACK shops raise the rubbish panel when the player holds any
            // garbage goods; a null list is only logged.
            System.Collections.Generic.List<ItemGoods> goodsList = ItemManager.instance.GetGoodsByType(ItemGoods.GoodsType.GARBAGE);
            if (goodsList != null)
            {
                if (goodsList.Count != 0)
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_RUBBISH_GOODS_PANEL");
                }
            }
            else
            {
                Log.Debug("Rubbish List is null");
            }
        }
        // The countdown timer runs only for a MYSTERY shop below showHideShopVipLevel or a BLACK
        // shop below showBlackShopVipLevel; at or above those levels, and for every other type, it
        // is disabled.
        if ((PlayerManager.me.playerVipLevel < PlayerManager.instance.showHideShopVipLevel && this.shopType == ShopCommodity.ShopType.MYSTERY) ||
            (PlayerManager.me.playerVipLevel < PlayerManager.instance.showBlackShopVipLevel && this.shopType == ShopCommodity.ShopType.BLACK))
        {
            m_UpdateMystreyShop.enabled = true;
            m_UpdateMystreyShop.Init(shopType);
        }
        else
        {
            m_UpdateMystreyShop.enabled = false;
        }
        // MYSTERY and BLACK anchor the scroll content top-left, and the other types centre it.
        switch (shopType)
        {
            case ShopCommodity.ShopType.PVP:
                m_spBoss.spriteName = SHOP_PVP;
                m_ScrollView.contentPivot = UIWidget.Pivot.Center;
                break;
            case ShopCommodity.ShopType.EXPEDITION:
                m_spBoss.spriteName = SHOP_EXPEDITION;
                m_ScrollView.contentPivot = UIWidget.Pivot.Center;
                break;
            case ShopCommodity.ShopType.GUILD:
                m_spBoss.spriteName = SHOP_GUILD;
                m_ScrollView.contentPivot = UIWidget.Pivot.Center;
                break;
            case ShopCommodity.ShopType.MYSTERY:
                m_spBoss.spriteName = SHOP_MYSTERY;
                m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                break;
            case ShopCommodity.ShopType.BLACK:
                m_spBoss.spriteName = SHOP_MYSTERY;
                m_ScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                break;
            case ShopCommodity.ShopType.NORMAL:
            default:
                m_spBoss.spriteName = SHOP_NONE;
                m_ScrollView.contentPivot = UIWidget.Pivot.Center;
                break;
        }

        // Resizes the boss sprite to its new image's native size after the name change.
        m_spBoss.MakePixelPerfect();

        // The type is sent as a byte, so shop type values need to fit in 0 to 255.
        PureMVC.Patterns.Facade.Instance.SendNotification("REGET_SHOP_COMMODITY_DATA", (byte)(int)shopType);
    }

    void _OnClickBoss(GameObject go)
    {
        this.ShowBossSpeaking(ShopBossSpeakManager.SpeakType.NORMAL);
    }

    public void ShowBossSpeaking(ShopBossSpeakManager.SpeakType speakType)
    {
        m_objSpeak.SetActive(true);
        // The last argument tells the speak control whether the player has reached
        // showHideShopVipLevel, whatever the shop type.
        if (PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel)
        {
            m_BossSpeakControl.Reset(shopType, speakType, true);
        }
        else
        {
            m_BossSpeakControl.Reset(shopType, speakType, false);
        }
    }

    void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClip("Close");

        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_SHOP");
    }

    void _OnRefresh(GameObject go)
    {
        //刷新商店
        Audio.PlayClip("Cancle");

        // Refresh price by type for refreshTimes n: NORMAL and unlisted types cost 50 + 10n
        // diamonds (n = 3 gives 80), and GUILD, PVP and EXPEDITION cost 10 + 20n of their points
        // (n = 3 gives 70). MYSTERY and BLACK cost (n / 2 + 1) × 100 diamonds with integer
        // division, so n = 0 or 1 gives 100 and n = 2 or 3 gives 200.
        int refreshTimes = ShopGoodsManager.instance.RefreshNum;
        ShopCommodity.CurrencyType costType;
        int refreshCost = 0;
        bool costEnough = true;
        switch (shopType)
        {
            case ShopCommodity.ShopType.NORMAL:
                costType = ShopCommodity.CurrencyType.DIAMOND;
                refreshCost = 50 + refreshTimes * 10;
                break;
            case ShopCommodity.ShopType.GUILD:
                costType = ShopCommodity.CurrencyType.CONTRIBUTION;
                refreshCost = 10 + refreshTimes * 20;
                // Point balances are checked now, before the alert opens, and the result is
                // captured for the confirm callback.
                if (refreshCost > PlayerManager.me.playerContribute)
                {
                    costEnough = false;
                }
                break;
            case ShopCommodity.ShopType.PVP:
                costType = ShopCommodity.CurrencyType.PVP_POINT;
                refreshCost = 10 + refreshTimes * 20;
                if (refreshCost > PlayerManager.me.playerPVPPoints)
                {
                    costEnough = false;
                }
                break;
            case ShopCommodity.ShopType.EXPEDITION:
                costType = ShopCommodity.CurrencyType.EXPEDITE_POINT;
                refreshCost = 10 + refreshTimes * 20;
                if (refreshCost > PlayerManager.me.playerExpeditionPoints)
                {
                    costEnough = false;
                }
                break;
            case ShopCommodity.ShopType.MYSTERY:
                costType = ShopCommodity.CurrencyType.DIAMOND;
                refreshCost = (refreshTimes / 2 + 1) * 100;
                break;
            case ShopCommodity.ShopType.BLACK:
                costType = ShopCommodity.CurrencyType.DIAMOND;
                refreshCost = (refreshTimes / 2 + 1) * 100;
                break;
            default:
                costType = ShopCommodity.CurrencyType.DIAMOND;
                refreshCost = 50 + refreshTimes * 10;
                break;
        }

        string strAlert = OTManager.Get("shop_refresh", refreshCost.ToString(), OTManager.Get("shop_base_type_" + (int)costType), refreshTimes.ToString());
        
        Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(strAlert, () =>
        {
            // Diamond balances are instead checked when the player confirms, against the balance
            // at that moment; the refresh request is sent only when the relevant check passes.
            if (costType == ShopCommodity.CurrencyType.DIAMOND && PlayerManager.me.playerDiamond < refreshCost)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            }
            else
            {
                if (costEnough == false)
                {
                    string text = OTManager.Get("shop_point_not_enough_refresh", OTManager.Get("shop_base_type_" + (int)costType));
                    Notify notify = Pool.GetUI<Notify>("GUI_Notify");
                    notify.SetNotify(text);
                }
                else
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("REFRESH_SHOP_COMMODITY", (byte)(int)shopType);
                }
            }
        }, null);

    }

    /// <summary>
    /// Unhooks the _Init handlers, pops the town UI state for NORMAL, MYSTERY and BLACK, and resets
    /// the open, data, first-open and init flags and the type to NORMAL. The next open therefore
    /// waits for both init and data again.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(RefreshBtn).onClick -= _OnRefresh;

        Pool.GetComponent<UIEventListener>(m_spBoss).onClick -= _OnClickBoss;

        if (shopType == ShopCommodity.ShopType.NORMAL || shopType == ShopCommodity.ShopType.MYSTERY || shopType == ShopCommodity.ShopType.BLACK)
            PureMVC.Patterns.Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
        _openShop = false;
        _getServerDataDone = false;
        _isFirstOpen = false;
        _isInited = false;
        shopType = ShopCommodity.ShopType.NORMAL;
    }

    public void UpdateShop()
    {
        _getServerDataDone = true;
        if (!_openShop)
            return;

        // The boss greets only on the first draw after _Init, and later data updates skip the
        // greeting.
        if (_isFirstOpen)
        {
            this.ShowBossSpeaking(ShopBossSpeakManager.SpeakType.NORMAL);
            _isFirstOpen = false;
        }

        // PVP, EXPEDITION and GUILD show the matching player balance with its icon and background;
        // MYSTERY, BLACK, NORMAL and unlisted types hide and clear the currency display.
        switch (shopType)
        {
            case ShopCommodity.ShopType.PVP:
                {
                    m_spCurrencyType.spriteName = "Point";
                    m_labCurrencyNum.text = PlayerManager.me.playerPVPPoints.ToString();
                    m_spCurrencyBg.gameObject.SetActive(true);

                    m_lapShopName.text = OTManager.Get("shop_name_pvp");
                }
                break;
            case ShopCommodity.ShopType.EXPEDITION:
                {
                    m_spCurrencyType.spriteName = "80";
                    m_labCurrencyNum.text = PlayerManager.me.playerExpeditionPoints.ToString();
                    m_spCurrencyBg.gameObject.SetActive(true);

                    m_lapShopName.text = OTManager.Get("shop_name_expedition");
                }
                break;
            case ShopCommodity.ShopType.GUILD:
                {
                    m_spCurrencyType.spriteName = "1081";
                    m_labCurrencyNum.text = PlayerManager.me.playerContribute.ToString();
                    m_spCurrencyBg.gameObject.SetActive(true);

                    m_lapShopName.text = OTManager.Get("shop_name_guild");
                }
                break;
            case ShopCommodity.ShopType.MYSTERY:
                {
                    m_spCurrencyBg.gameObject.SetActive(false);
                    m_spCurrencyType.spriteName = string.Empty;
                    m_labCurrencyNum.text = string.Empty;

                    m_lapShopName.text = OTManager.Get("shop_name_mystery");
                }
                break;
            case ShopCommodity.ShopType.BLACK:
                {
                    m_spCurrencyBg.gameObject.SetActive(false);
                    m_spCurrencyType.spriteName = string.Empty;
                    m_labCurrencyNum.text = string.Empty;

                    m_lapShopName.text = OTManager.Get("shop_name_black");
                }
                break;
            case ShopCommodity.ShopType.NORMAL:
            default:
                m_spCurrencyBg.gameObject.SetActive(false);
                m_spCurrencyType.spriteName = string.Empty;
                m_labCurrencyNum.text = string.Empty;

                m_lapShopName.text = OTManager.Get("shop_name_normal");
                break;
        }

        int updateTime = ShopGoodsManager.instance.UpdateTime;

        int nowHour = TimeManager.instance.GetNowTime().Hour;

        // updateTime is compared as an hour of the day. With updateTime 21, at 20:59 the label
        // names today, and from 21:00 on it names tomorrow.
        if (nowHour < updateTime)
        {
            m_labUpdateTime.text = OTManager.Get("shop_today_next_refresh_time", updateTime.ToString());
        }
        else
        {
            m_labUpdateTime.text = OTManager.Get("shop_tomorrow_next_refresh_time", updateTime.ToString());
        }

        System.Collections.Generic.List<NetProtocol.ShopCommodityItem> shopList = ShopGoodsManager.instance.GetShopGoodsList(shopType);

        if (null == shopList)
        {
            Log.Debug("===========================================");
        }

        int num = 0;
        // Goods are laid out two per row, so the row count is count / 2 rounded up: 5 goods give 3
        // rows and 4 give 2.
        if ((shopList.Count % 2) == 0)
        {
            num = shopList.Count / 2;
        }
        else
        {
            num = (shopList.Count / 2) + 1;
        }
        m_PhalanxBox.Reset(2, num, shopList.Count);

        // Each grid item is bound to the shop entry at the same index, which relies on Reset
        // having made one item per entry; the panel is set as each item's parent.
        for (int i = 0; i < m_PhalanxBox.items.Count; i++)
        {
            CommodityItem item = Pool.GetComponent<CommodityItem>(m_PhalanxBox.items[i]);

            item.ItemData = shopList[i];
            item.parent = this;
        }
    }
}
