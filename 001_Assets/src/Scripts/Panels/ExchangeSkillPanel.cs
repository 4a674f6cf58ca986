/*
 * Dialog for buying skill points with diamonds. On init, it finds the VIP template row for the
 * player's VIP level and shows either a price of 10 × (BuyTimes + 1) or a message that VIP is
 * required. Buying always hides the dialog first, then repeats the VIP check: the proxy sends the
 * purchase, a diamond alert appears, or the diamond shop opens.
 */
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 英雄购买技能界面
/// </summary>
public class ExchangeSkillPanel : Panel
{
	const int BUY_TEN_SKILL_POINT_COST = 10;
	private Layout_ExchangeSkillPanel _mLayout;
	
	private Layout_ExchangeSkillPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ExchangeSkillPanel>();
			}
			return _mLayout;
		}
	}
	
	public UIButton btnBack { get { return _layout.btnBack; } }
	public UIButton btnBuy { get { return _layout.btnBuy; } }
	public UILabel text { get { return _layout.text; } }
	public UILabel ok { get { return _layout.ok; } }

	HeroProxy proxy { get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy (HeroProxy.NAME) as HeroProxy; } }
	
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnBack).onClick += _OnBtnBack;
		Pool.GetComponent<UIEventListener>(btnBuy).onClick += _OnBtnBuy;
		// Permission comes from the can_buy_skill value on the template row whose vip_level equals
		// the player's.
		if (System.Array.Find<VipTplItem>(TPLManager.instance.vipTplItems,
			(VipTplItem item) => item.vip_level == PlayerManager.me.playerVipLevel).can_buy_skill > 0)
		{
			// The price grows with earlier purchases: BuyTimes 0 shows 10, and BuyTimes 2 shows
			// 30.
			text.text = OTManager.Get ("Hero_cost_diamond_buy_skill", (BUY_TEN_SKILL_POINT_COST*(SkillTimeManager.instance.BuyTimes+1)).ToString());
			ok.text = OTManager.Get("Hero_buy");
		}
		else
		{
			text.text = OTManager.Get ("Hero_need_vip_can_buy","2");
			ok.text = OTManager.Get("Hero_buy");
		}
	}
	
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnBack).onClick -= _OnBtnBack;
		Pool.GetComponent<UIEventListener>(btnBuy).onClick -= _OnBtnBuy;
	}
	
	private void _OnBtnBack(GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_BUY_SKILL_PANEL");
	}
	
	private void _OnBtnBuy(GameObject go)
	{
			// The hide notification goes out before any branch runs, so the dialog closes whatever
			// the outcome.
			PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_BUY_SKILL_PANEL");
        if (System.Array.Find<VipTplItem>(TPLManager.instance.vipTplItems,
			(VipTplItem item) => item.vip_level  == PlayerManager.me.playerVipLevel).can_buy_skill>0)
			{
				// Diamonds are compared with BUY_TEN_SKILL_POINT_COST before the request goes
				// through the proxy; otherwise a diamond-shortage alert is shown.
				if (PlayerManager.me.playerDiamond>=BUY_TEN_SKILL_POINT_COST)
				{
					proxy.SendBuySkill ();
				}
				else
				{
					Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
				}
			}
			else
			{
				// Players whose VIP row forbids buying are sent to the diamond shop.
				PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_DIAMONDSHOP");
			}
	}
}
