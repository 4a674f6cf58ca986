/*
 * Renders one shop listing from a server ShopCommodityItem and its ShopCommodity template, and
 * opens the goods tip when tapped. Assigning ItemData is what triggers _UpdateContent. That method
 * sets the name, stack count, icon and quality frame from ItemManager's goods entity, then the
 * sold-out overlay, discount mark and final price, and the currency icon. The price is tinted red
 * when the player has less of that currency than the cost. A tap either asks the parent ShopPanel
 * for a sold-out speech or sends SHOW_SHOP_GOODS_TIPS_PANEL with the listing.
 */
using System;
using UnityEngine;
using Basic.Protocol;
using Basic;
using Basic.Managers;
using Basic.Message;
using Basic.Net.Protocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 商店物品表现
/// </summary>
public class CommodityItem : MonoBehaviour
{
    private Layout_CommodityItem _mLayout;
	private Layout_CommodityItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_CommodityItem>();
			}
			return _mLayout;
		}
	}

	public UISprite bgIcon
	{
		get
		{
			return _layout.bgIcon;
		}
	}

	public UISprite stoneIcon
	{
		get
		{
			return _layout.stoneIcon;
		}
	}

	public UILabel commodityName
	{
		get
		{
			return _layout.commodityName;
		}
	}

	public UISprite commodityIcon
	{
		get
		{
			return _layout.commodityIcon;
		}
	}

	public UISprite markIcon
	{
		get
		{
			return _layout.markIcon;
		}
	}

	public UILabel commodityIntro
	{
		get
		{
			return _layout.commodityIntro;
		}
	}

	public UILabel price
	{
		get
		{
			return _layout.price;
		}
	}

	public UISprite SellOf
	{
		get
		{
			return _layout.SellOf;
		}
	}

	public UISprite Icon
	{
		get
		{
			return _layout.Icon;
		}
	}

	public UISprite currencyIcon
	{
		get
		{
			return _layout.currencyIcon;
		}
	}

	public UILabel goodsNum
	{
		get
		{
			return _layout.goodsNum;
		}
	}

	public GameObject TipShowBtn
	{
		get
		{
			return _layout.TipShowBtn;
		}
	}

    /// <summary>
    /// Last assigned listing; the tap handler reads it again to check stock.
    /// </summary>
    private NetProtocol.ShopCommodityItem shopCommodity;

    public NetProtocol.ShopCommodityItem ItemData
    {
        set
        {
            shopCommodity = value;
            _UpdateContent();
        }
    }

    /// <summary>
    /// Owning shop panel, used only for the sold-out speech, so it must be set before a sold-out
    /// item is tapped.
    /// </summary>
    private ShopPanel _parent;

    public ShopPanel parent
    {
        get { return _parent; }
        set { _parent = value; }
    }



    /// <summary>
    /// Hooks tap and press on TipShowBtn; pressing shrinks the whole item to 95% as feedback until
    /// release.
    /// </summary>
    void Awake()
    {
        TipShowBtn.GetComponent<UIEventListener>().onClick += _OnClickBtnShowTip;
        TipShowBtn.GetComponent<UIEventListener>().onPress += _OnPress;
    }

    private void _OnPress(GameObject go, bool state)
    {
        if (state)
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    void Destroy()
    {
        TipShowBtn.GetComponent<UIEventListener>().onClick -= _OnClickBtnShowTip;
        TipShowBtn.GetComponent<UIEventListener>().onPress -= _OnPress;
    }

    /// <summary>
    /// Runs only from the ItemData setter and looks up the template by the listing's commodityId.
    /// </summary>
    private void _UpdateContent()
    {
        ShopCommodity tpl = ShopGoodsManager.instance.GetCommodityById(shopCommodity.commodityId);

        // A stack of one or less shows no count label, and larger stacks show, e.g., x5. Both
        // branches set the name the same way.
        if (shopCommodity.count <= 1)
        {
            goodsNum.text = string.Empty;
            commodityName.text = tpl.commodity_name;
        }
        else
        {
            goodsNum.text = "x" + shopCommodity.count.ToString();
            commodityName.text = tpl.commodity_name;
        }

        // Goods with a nonempty part use the chip sprite helper for icon and frame; the others get
        // the plain icon, sliced, on the BG01 frame.
        if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(tpl.type_id).part))
        {
            UIUtil.SetChipSprite(Icon, bgIcon, ItemManager.instance.GetGoodsEntity(tpl.type_id).icon, ItemManager.instance.GetGoodsEntity(tpl.type_id).quality);
        }
        else
        {
            Icon.spriteName = ItemManager.instance.GetGoodsEntity(tpl.type_id).icon;
            Icon.type = UIBasicSprite.Type.Sliced;
            bgIcon.spriteName = "BG01";
        }


        // The frame tint follows the goods quality in both branches; stoneIcon gets the part
        // sprite, which is empty or null for goods that took the plain-icon branch.
        bgIcon.color = ItemManager.instance.GetGradeColor(ItemManager.instance.GetGoodsEntity(tpl.type_id).quality);
        stoneIcon.spriteName = ItemManager.instance.GetGoodsEntity(tpl.type_id).part;


        // commodityIntro is optional in the layout and is filled only when present.
        if (commodityIntro != null)
        {
            commodityIntro.text = ItemManager.instance.GetGoodsEntity(tpl.type_id).desc1;
        }

        // A count below 1 marks the listing as sold out.
        if (shopCommodity.count >= 1)
        {
            SellOf.gameObject.SetActive(false);
        }
        else
        {
            SellOf.gameObject.SetActive(true);
        }

        ShopCommodity item = ShopGoodsManager.instance.GetCommodityById(shopCommodity.commodityId);
        // The price starts as the server cost, and only flag 1 changes it.
        int cost = shopCommodity.cost;
        price.text = cost.ToString();
        switch (tpl.commidity_flag)
        {
            case 0:
                markIcon.gameObject.SetActive(false);
                break;
            // discount is a percentage of the server cost and the result is truncated to int, e.g.
            // cost 300 with discount 80 becomes 240.
            case 1:
                markIcon.spriteName = "discountA";
                markIcon.gameObject.SetActive(true);
                cost = (int)(cost * (tpl.discount / 100.0f));
                price.text = cost.ToString();
                break;
            case 2:
                markIcon.spriteName = string.Empty;
                break;
            case 3:
                markIcon.spriteName = string.Empty;
                break;
        }


        // The currency type picks the icon and the balance that is compared with the possibly
        // discounted cost. Any other type leaves the icon and price colour unchanged. [FF0000]…[-]
        // is NGUI color markup that renders the number red.
        switch (tpl.currency_type)
        {
            case 1:
                currencyIcon.spriteName = "goldicon";
                if (PlayerManager.me.playerCoin < cost)
                {
                    price.text = "[FF0000]"+ cost +"[-]";
                }
                break;
            case 2:
                currencyIcon.spriteName = "Diamond_Single";
                if(PlayerManager.me.playerDiamond <cost)
                {
                    price.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case 5:
                currencyIcon.spriteName = "Point";
                if (PlayerManager.me.playerPVPPoints < cost)
                {
                    price.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case 3:
                currencyIcon.spriteName = "1081";
                if (PlayerManager.me.playerContribute < cost)
                {
                    price.text = "[FF0000]" + cost + "[-]";
                }
                break;
            case 4:
                currencyIcon.spriteName = "80";
                if (PlayerManager.me.playerExpeditionPoints < cost)
                {
                    price.text = "[FF0000]" + cost + "[-]";
                }
                break;
        }
    }
    /// <summary>
    /// Sold-out listings (count 0 or less) only trigger the boss speech and never open the tip
    /// panel.
    /// </summary>
    void _OnClickBtnShowTip(GameObject go)
    {
        if (shopCommodity.count <= 0)
        {
            parent.ShowBossSpeaking(ShopBossSpeakManager.SpeakType.SELL_OUT);
            return;
        }
        this.SendNotification("SHOW_SHOP_GOODS_TIPS_PANEL", shopCommodity);
       
    }
}
