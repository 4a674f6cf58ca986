/*
 * Shows a detail tip for one shop item and lets the player buy a single unit of it. TipInfo takes
 * a server item, looks up its shop template and goods entry, and fills the icon, border, name,
 * description, price and owned count; it also keeps the item and template in fields. _OnClickBuy
 * later reads those fields, checks the player's balance in the template's currency, and either
 * shows a shortage message or sends BUY_COMMODITY. _Opened hooks the close, mask and buy clicks
 * and _Dispose unhooks them; closing only sends HIDE_SHOP_GOODS_TIPS_PANEL.
 */
using Basic.Managers;
using UnityEngine;

public class ShopCommodityTip : Panel
{
    Layout_ShopCommodityTip _mLayout;
    /// <summary>
    /// Fetches the layout component from this object on first use and caches it, so after the first
    /// call each forwarding property below costs only a null check.
    /// </summary>
    Layout_ShopCommodityTip _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = this.GetComponent<Layout_ShopCommodityTip>();
            }

            return _mLayout;
        }
    }
    public UILabel commodityName { get { return _layout.commodityName; } }
    public UISprite commodityIcon { get { return _layout.commodityIcon; } }
    public UISprite commodityBorder { get { return _layout.commodityBorder; } }
    public UISprite commodityPart { get { return _layout.commodityPart; } }
    public UISprite moneyIcon { get { return _layout.moneyIcon; } }
    public UILabel moneyNum { get { return _layout.moneyNum; } }
    public UITextList commodityIntro { get { return _layout.commodityIntro; } }
    public UILabel OwnNum { get { return _layout.OwnNum; } }
    public UISprite descBackground { get { return _layout.descBackground; } }
    public UIButton btnBuy { get { return _layout.btnBuy; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public int AddBgSpacing { get { return _layout.AddBgSpacing; } }

    /// <summary>
    /// 商品
    /// </summary>
    private NetProtocol.ShopCommodityItem _shopCommodity;
    /// <summary>
    /// Template looked up from _shopCommodity's id in TipInfo; it holds the discount percent,
    /// currency type and goods type id. Both fields stay null until TipInfo runs, and the buy
    /// handler reads both.
    /// </summary>
    private ShopCommodity _shopCommodityTpl;

    protected override void _Opened()
    {
        base._Opened();

        if (null != Mask)
        {
            // Mask may be absent, so it is hooked only when present; _Dispose checks it the same
            // way so the unhook matches.
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        }

        // The close button and the mask route to the same handler, which only asks for the tip to
        // be hidden.
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickMask;

        Pool.GetComponent<UIEventListener>(btnBuy).onClick += _OnClickBuy;
    }

    private void _OnClickBuy(GameObject go)
    {
        Audio.PlayClip("Cancle");

        string num = string.Empty;
        // The paid price is the server cost scaled by the template's discount percent and
        // truncated to int. For example, cost 99 at discount 75 gives 74.25, which becomes the
        // string "74"; it is held as a string and parsed back for the balance checks.
        if (_shopCommodityTpl.commidity_flag == 1)
        {
            num += (int)(_shopCommodity.cost * (_shopCommodityTpl.discount / 100f));
        }
        else
        {
            num += (int)(_shopCommodity.cost * (_shopCommodityTpl.discount / 100f));
        }

        string content = OTManager.Get("shop_commodity_buy", num, OTManager.Get("shop_base_type_" + (int)_shopCommodityTpl.currency_type), commodityName.text);
        // Each currency case compares the matching player balance with the price and either
        // reports a shortage and returns or requests a purchase of exactly one unit; a currency
        // type with no case does nothing.
        switch (_shopCommodityTpl.currency_type)
        {
            case (int)ShopCommodity.CurrencyType.COIN:
                if (PlayerManager.me.playerCoin < int.Parse(num))
                {
                    // Coin and diamond shortages use the alert panel's own messages, while the
                    // point currencies below use a notify text naming the currency.
                    Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);
                    return;
                }

                PureMVC.Patterns.Facade.Instance.SendNotification("BUY_COMMODITY", new System.Collections.Generic.Dictionary<string, int>()
                    {
                        { "commodityId", _shopCommodity.commodityId },
                        { "commodityNum", 1}
                    });
                break;
            case (int)ShopCommodity.CurrencyType.DIAMOND:
                if (PlayerManager.me.playerDiamond < int.Parse(num))
                {
                    Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
                    return;
                }

                PureMVC.Patterns.Facade.Instance.SendNotification("BUY_COMMODITY", new System.Collections.Generic.Dictionary<string, int>()
                    {
                        { "commodityId", _shopCommodity.commodityId },
                        { "commodityNum", 1}
                    });
                break;
            case (int)ShopCommodity.CurrencyType.CONTRIBUTION:
                if (PlayerManager.me.playerContribute < int.Parse(num))
                {
                    Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("shop_point_not_enough", OTManager.Get("shop_base_type_" + (int)_shopCommodityTpl.currency_type)));
                    return;
                }

                PureMVC.Patterns.Facade.Instance.SendNotification("BUY_COMMODITY", new System.Collections.Generic.Dictionary<string, int>()
                    {
                        { "commodityId", _shopCommodity.commodityId },
                        { "commodityNum", 1}
                    });
                break;
            case (int)ShopCommodity.CurrencyType.EXPEDITE_POINT:
                if (PlayerManager.me.playerExpeditionPoints < int.Parse(num))
                {
                    Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("shop_point_not_enough", OTManager.Get("shop_base_type_" + (int)_shopCommodityTpl.currency_type)));
                    return;
                }

                PureMVC.Patterns.Facade.Instance.SendNotification("BUY_COMMODITY", new System.Collections.Generic.Dictionary<string, int>()
                    {
                        { "commodityId", _shopCommodity.commodityId },
                        { "commodityNum", 1}
                    });
                break;
            case (int)ShopCommodity.CurrencyType.PVP_POINT:
                if (PlayerManager.me.playerPVPPoints < int.Parse(num))
                {
                    Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("shop_point_not_enough", OTManager.Get("shop_base_type_" + (int)_shopCommodityTpl.currency_type)));
                    return;
                }

                PureMVC.Patterns.Facade.Instance.SendNotification("BUY_COMMODITY", new System.Collections.Generic.Dictionary<string, int>()
                    {
                        { "commodityId", _shopCommodity.commodityId },
                        { "commodityNum", 1}
                    });
                break;
        }
    }

    /// <summary>
    /// Removes the exact handlers added in _Opened; each += needs this -= so that a later open does
    /// not fire a handler twice.
    /// </summary>
    protected override void _Dispose()
    {
        if (null != Mask)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        }

        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickMask;

        Pool.GetComponent<UIEventListener>(btnBuy).onClick -= _OnClickBuy;
    }

    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickClose();
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_SHOP_GOODS_TIPS_PANEL");
    }

    public void TipInfo(NetProtocol.ShopCommodityItem tempShopCommodity)
    {
        _shopCommodity = tempShopCommodity;

        // The template and goods entry come from the server item's ids, and the rest of this
        // method and the buy handler use both lookups without null checks.
        _shopCommodityTpl = ShopGoodsManager.instance.GetCommodityById(_shopCommodity.commodityId);

        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);

        this.commodityIcon.spriteName = goods.icon;

        // 边框
        if (!string.IsNullOrEmpty(goods.part))
        {
            // Goods with a part name get chip styling from UIUtil; the others use the plain icon
            // as a sliced sprite with the BG01 frame.
            UIUtil.SetChipSprite(commodityIcon, commodityBorder, goods.icon, goods.quality);//设置碎片类型显示
        }
        else
        {
            this.commodityIcon.spriteName = goods.icon;
            this.commodityIcon.type = UISprite.Type.Sliced;
            this.commodityBorder.spriteName = "BG01";
        }

        // Set after both branches, so goods with no part get an empty sprite name here; the
        // quality tint on the next line is likewise applied in both cases, over whatever border
        // the chip styling chose.
        commodityPart.spriteName = goods.part;

        this.commodityBorder.color = ItemManager.instance.GetGradeColor(goods.quality);

        // 商品信息
        this.commodityName.text = this._shopCommodityTpl.commodity_name + (_shopCommodity.count <= 1 ? string.Empty : "X" + _shopCommodity.count);

        // The name above gets "X" and the count appended only when count is above 1, as in "X5".
        // The intro list is cleared and scrolled to the top so that text from an item shown
        // earlier does not remain.
        this.commodityIntro.Clear();
        commodityIntro.scrollValue = 0;
        this.commodityIntro.Add(goods.desc1);

        // 价格
        float cost = 0;
        // The displayed price keeps its fraction, so cost 99 at discount 75 shows 74.25 here,
        // while the buy handler compares and charges against 74.
        if (this._shopCommodityTpl.commidity_flag == 1)
        {
            cost = _shopCommodity.cost * (_shopCommodityTpl.discount / 100f);
        }
        else
        {
            cost = _shopCommodity.cost * (_shopCommodityTpl.discount / 100f);
        }

        this.moneyNum.text = string.Empty + cost;

        // Picks the currency icon and, when the matching balance is below the price, rewrites the
        // price inside NGUI colour tags so it shows in red; an unlisted currency keeps the
        // previous icon and plain text.
        switch (_shopCommodityTpl.currency_type)
        {
            case (int)ShopCommodity.CurrencyType.COIN:
                moneyIcon.spriteName = "goldicon";
                if (PlayerManager.me.playerCoin < cost)
                {
                    this.moneyNum.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case (int)ShopCommodity.CurrencyType.DIAMOND:
                this.moneyIcon.spriteName = "Diamond_Single";
                if (PlayerManager.me.playerDiamond < cost)
                {
                    this.moneyNum.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case (int)ShopCommodity.CurrencyType.PVP_POINT:
                this.moneyIcon.spriteName = "Point";
                if (PlayerManager.me.playerPVPPoints < cost)
                {
                    this.moneyNum.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case (int)ShopCommodity.CurrencyType.CONTRIBUTION:
                this.moneyIcon.spriteName = "1081";
                if (PlayerManager.me.playerContribute < cost)
                {
                    this.moneyNum.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case (int)ShopCommodity.CurrencyType.EXPEDITE_POINT:
                this.moneyIcon.spriteName = "80";
                if (PlayerManager.me.playerExpeditionPoints < cost)
                {
                    this.moneyNum.text = "[FF0000]" + cost + "[-]";
                }
                break;
            default:
                break;
        }

        // The owned count is for the goods type, not for this shop entry, so entries selling the
        // same goods show the same number.
        OwnNum.text = ItemManager.instance.GetGoodsNum(_shopCommodityTpl.type_id).ToString();
    }
}
