/*
 * Displays one diamond recharge listing and starts a recharge order when its buy button is tapped.
 * Assigning ItemData stores the server listing, resolves its ShopCommodity template and redraws
 * the name, icon, description and price. _OnClickBuy reads that template, so ItemData must be set
 * before the button is tapped. Awake clears the labels and hooks the button, and OnDestroy removes
 * the same handlers.
 */
using Basic;
using Basic.Message;
using Basic.Net.Protocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using UnityEngine;
using System;

/// <summary>
/// 钻石条目
/// </summary>
public class DiamondItem : MonoBehaviour
{
    private Layout_DiamondItem _mLayout;
	private Layout_DiamondItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_DiamondItem>();
			}
			return _mLayout;
		}
	}

    /// <summary>
    /// 商品名称
    /// </summary>
	public UILabel m_labDiamondName
	{
		get
		{
			return _layout.m_labDiamondName;
		}
	}

    /// <summary>
    /// 商品图标
    /// </summary>
	public UISprite m_spDiamondIcon
	{
		get
		{
			return _layout.m_spDiamondIcon;
		}
	}

    /// <summary>
    /// 价格
    /// </summary>
	public UILabel m_labPrice
	{
		get
		{
			return _layout.m_labPrice;
		}
	}

    /// <summary>
    /// 描述信息
    /// </summary>
	public UILabel m_labIntro
	{
		get
		{
			return _layout.m_labIntro;
		}
	}

    /// <summary>
    /// 购买按钮
    /// </summary>
	public GameObject m_btnBuy
	{
		get
		{
			return _layout.m_btnBuy;
		}
	}


    private void Awake()
    {
        m_labDiamondName.text = string.Empty;
        m_labPrice.text = string.Empty;
        m_labIntro.text = string.Empty;
        m_btnBuy.GetComponent<UIEventListener>().onClick += _OnClickBuy;
        m_btnBuy.GetComponent<UIEventListener>().onPress += _OnPress;
    }

    /// <summary>
    /// Pressing shrinks the whole item to 95% and releasing restores full size, as press feedback.
    /// </summary>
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

    /// <summary>
    /// For a month-card resource, a GetTimeInterval result of 0 or less on the player's vipTime
    /// stops the order with the shop_repeated_month_card hint. All other goods go straight to the
    /// order.
    /// </summary>
    private void _OnClickBuy(GameObject go)
    {
        GoodsEntity baseData = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);
        if(baseData.type == (int)PropType.Resource && baseData.subtype == (int)ResourceSubType.MonthCard)
        {
            if(TimeManager.instance.GetTimeInterval(PlayerManager.me.vipTime) <= 0)
            {
                Hint.Show(OTManager.Get("shop_repeated_month_card"));
                return;
            }
        }

        // The order carries commodity_id from the template that the ItemData setter resolved.
        ProtocolManager.instance.SendMessage(13103, new NetProtocol.Recharge_Order_Up { commodityId = _shopCommodityTpl.commodity_id });
    }

    private NetProtocol.ShopCommodityItem _shopCommodity;
    /// <summary>
    /// Template found in the ItemData setter and reused by both the redraw and the buy handler.
    /// </summary>
    private ShopCommodity _shopCommodityTpl;

    public NetProtocol.ShopCommodityItem ItemData
    {
        set
        {
            _shopCommodity = value;
            _shopCommodityTpl = ShopGoodsManager.instance.GetCommodityById(_shopCommodity.commodityId);
            _UpdateItemData();
        }
    }

    private void _UpdateItemData()
    {
        m_labDiamondName.text = _shopCommodityTpl.commodity_name;
        GoodsEntity baseData = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);
        m_spDiamondIcon.spriteName = baseData.icon;
        // Templates with extra rewards format the description for the next purchase. The entry
        // whose index equals buyTimes + 1 is tried first, then the index 0 entry; for example,
        // buyTimes 0 looks for index 1 first.
        if(_shopCommodityTpl.extra_rewards.Length > 0)
        {
            string desc = baseData.desc1;
            ShopCommodity.ExtraRewards rewards = Array.Find(_shopCommodityTpl.extra_rewards, p => p.index == _shopCommodity.buyTimes + 1);
            if(rewards == null)
            {
                rewards = Array.Find(_shopCommodityTpl.extra_rewards, p => p.index == 0);
            }
            // When neither entry matches, the description stays empty.
            if(rewards == null)
            {
                m_labIntro.text = string.Empty;
            }
            else
            {
                string extra0 = string.Empty;
                // A per-purchase entry (nonzero index) appends the buy-once text, while the index
                // 0 fallback does not.
                if(rewards.index != 0)
                {
                    extra0 = OTManager.Get("shop_commodity_only_buy_once");
                }
                // desc1 is used as a format string, so any {0} in it receives rewardsNum.
                m_labIntro.text = string.Format(desc, rewards.rewardsNum) + extra0;
            }
        }
        else
        {
            m_labIntro.text = baseData.desc1;
        }
        // The price is the server cost as is, with no discount or colouring.
        m_labPrice.text = _shopCommodity.cost.ToString();
    }

    /// <summary>
    /// Removes the same two handlers that Awake added.
    /// </summary>
    private void OnDestroy()
    {
        m_btnBuy.GetComponent<UIEventListener>().onClick -= _OnClickBuy;
        m_btnBuy.GetComponent<UIEventListener>().onPress -= _OnPress;
    }
 
}
