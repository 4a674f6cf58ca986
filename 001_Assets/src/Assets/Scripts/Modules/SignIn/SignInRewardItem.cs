/*
 * Renders one daily sign-in reward cell and handles taps on it. Setting data, or calling
 * UpdateSignInRewardItem, caches the day id and fills the icon, grade, count and VIP badge from
 * ItemManager's goods entry. It then picks the received, claimable or plain state by comparing
 * that day with the SignInProxy's get_times and today_get_reward_count. A tap re-checks the same
 * conditions and sends GET_SIGNIN_REWARD, opens a VIP alert that leads to the diamond shop, or
 * asks for the info popup for _day. The click handler is attached in Start and detached in
 * OnDestroy.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

public class SignInRewardItem : MonoBehaviour,IAsynPhalanxItem<Daily_sign_tpl_list>
{
	private Layout_SignInRewardItem _mLayout;
	/// <summary>
	/// Looks up the layout component on first use and caches it; every widget property below reads
	/// through it.
	/// </summary>
	private Layout_SignInRewardItem _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SignInRewardItem>();
			}
			return _mLayout;
		}
	}
	/// <summary>
	/// Fetched from the PureMVC facade on each access rather than cached.
	/// </summary>
	public SignInProxy proxy
	{
		get{
			return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
		}
	}
	public UILabel txtItemCount
	{
		get{
			
			return _layout.txtItemCount;
		}
	}
	
	public UISprite pngVipLevel
	{
		get{
			
			return _layout.pngVipLevel;
		}
	}
	
	public GameObject goIsReceive
	{
		get{
			
			return _layout.goIsReceive;
		}
	}
	
	public UISprite pngReawrdItem
	{
		get{
			
			return _layout.pngReawrdItem;
		}
	}
	
	public UISprite pngItemGrade
	{
		get{
			
			return _layout.pngItemGrade;
		}
	}
	
	public UISprite pngMask
	{
		get{
			
			return _layout.pngMask;
		}
	}
	
	public UISprite pngBg
	{
		get{
			
			return _layout.pngBg;
		}
	}

	public UISprite imgPart
	{
		get
		{
			return _layout.imgPart;
		}
	}

	public GameObject goCanReceive
	{
		get{
			return _layout.goCanReceive;
		}
	}
	
	public Color oneTimeColor {
		get
		{	
			return _layout.oneTimeColor;
		}
	}
	private Daily_sign_tpl_list _daily_sign_tpl_list;
	/// <summary>
	/// The setter refreshes the view whenever the value is non-null, even if it is the same
	/// reference; assigning null only clears the field.
	/// </summary>
	public Daily_sign_tpl_list data
	{
		get
		{
			return _daily_sign_tpl_list;
		}
		set
		{
			if(_daily_sign_tpl_list != value)
			{
				_daily_sign_tpl_list = value;
			}
			if(_daily_sign_tpl_list != null)
			{
				UpdateSignInRewardItem(_daily_sign_tpl_list);
			}
		}
	}
	
	/// <summary>
	/// Template id of this cell's day, compared against get_times to choose the state and to
	/// validate taps.
	/// </summary>
	private int _day;
	// Use this for initialization
	void Start ()
	{	
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickRewardItem;
	}
	
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickRewardItem;
		_daily_sign_tpl_list = null;

	}
	
	public void UpdateSignInRewardItem (Daily_sign_tpl_list daily_sign_tpl_list) {
		_daily_sign_tpl_list = daily_sign_tpl_list;
		_day = daily_sign_tpl_list.id;
		// Resets every state visual first so a reused cell keeps nothing from its previous day.
		SetMask(false);
		goIsReceive.SetActive(false);
		goCanReceive.SetActive(false);
		pngBg.color = Color.white;

		// A non-empty part marks a chip item, drawn with SetChipSprite plus a part overlay; other
		// items get a plain icon and grade tint, and the overlay sprite is cleared.
		if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).part))
		{
			UIUtil.SetChipSprite(pngReawrdItem,pngItemGrade,ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).icon,ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).quality);
			imgPart.spriteName = ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).part;
		}
		else
		{
			pngReawrdItem.spriteName = ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).icon;
			pngItemGrade.color = ItemManager.instance.GetGradeColor(ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).quality);
			imgPart.spriteName = string.Empty;
		}

		// No claim yet today: day get_times+1 is claimable and earlier days show as received, e.g.
		// get_times 3 makes day 4 claimable and days 1–3 masked.
		if (proxy.dailySignData.today_get_reward_count == 0)
		{
			if (this._day == proxy.dailySignData.get_times + 1)
			{
				goCanReceive.SetActive(true);
			}
			else if (this._day < proxy.dailySignData.get_times + 1)
			{
				SetMask(true);
				goIsReceive.SetActive(true);
			}
		}
		else if (proxy.dailySignData.today_get_reward_count == 1)
		{
			// With one claim today, the day just claimed can be claimed again only if it has
			// least_vip above zero: it gets oneTimeColor and becomes claimable when the player's
			// VIP level reaches least_vip; otherwise it shows as received.
			if (this._day == proxy.dailySignData.get_times)
			{
				if (daily_sign_tpl_list.least_vip > 0)
				{
					pngBg.color = oneTimeColor;
					if (PlayerManager.me.playerVipLevel >= daily_sign_tpl_list.least_vip)
					{
						goCanReceive.SetActive(true);
						goIsReceive.SetActive(false);
						SetMask(false);
						pngMask.gameObject.SetActive(false);
					}
				}
				else
				{
					SetMask(true);
					goIsReceive.SetActive(true);
				}
			}
			else if (this._day < proxy.dailySignData.get_times)
			{
				SetMask(true);
				goIsReceive.SetActive(true);
			}
		}
		else if (proxy.dailySignData.today_get_reward_count == 2)
		{
			// Two claims today: every day up to get_times shows as received.
			if (this._day <= proxy.dailySignData.get_times)
			{
				SetMask(true);
				goIsReceive.SetActive(true);
			}
		}
		txtItemCount.text = "x" + daily_sign_tpl_list.num.ToString();
		if (daily_sign_tpl_list.type == 0)
		{
			pngVipLevel.gameObject.SetActive(false);
		}
		else
		{
			pngVipLevel.gameObject.SetActive(true);
			// Badge sprite is "VIP" plus least_vip padded to two digits, e.g. 5 becomes "VIP05".
			pngVipLevel.spriteName = "VIP" + daily_sign_tpl_list.least_vip.ToString().PadLeft(2,'0');
		}
	}
	
	/// <summary>
	/// Shows or hides the overlay and greys the count label to match.
	/// </summary>
	private void SetMask(bool  isEnable)
	{
		pngMask.gameObject.SetActive(isEnable);
		if(isEnable)
		{
			txtItemCount.color = Color.gray;
		}
		else
		{
			txtItemCount.color = Color.white;
		}
	}
	
	private void _OnClickRewardItem(GameObject go)
	{
		Audio.PlayClickOk();
		// Mirrors the claimable cases above: no claim yet and _day is get_times+1, or one claim,
		// _day equals get_times, and least_vip is above zero and met by the player.
		if ((proxy.dailySignData.today_get_reward_count == 0 && (_day - proxy.dailySignData.get_times) == 1)
		    ||(proxy.dailySignData.today_get_reward_count == 1 
		   		&& PlayerManager.me.playerVipLevel >= this._daily_sign_tpl_list.least_vip 
		   		&& this._daily_sign_tpl_list.least_vip >0
				&& (_day - proxy.dailySignData.get_times) == 0))
		{
			Facade.Instance.SendNotification(SignInNote.GET_SIGNIN_REWARD);
		}
		else
		{
			if (proxy.dailySignData.today_get_reward_count == 1)
			{
				// A second claim blocked only by VIP level raises an alert showing least_vip;
				// confirming opens the diamond shop.
				if (PlayerManager.me.playerVipLevel < _daily_sign_tpl_list.least_vip && (_day == proxy.dailySignData.get_times) && (_daily_sign_tpl_list.least_vip > 0))
				{
					GameObject newAlert = Pool.GetUI("GUI_Alert");
					Pool.GetComponent<Alert>(newAlert).SetAlertInfo(OTManager.Get("signin_vip_charge_notice", _daily_sign_tpl_list.least_vip.ToString()), _OnShowChargeDiamond, null);
				}
				else
				{
					Facade.Instance.SendNotification(SignInNote.SHOW_SIGNIN_ITEM_INFO, _day);
				}
			}
			else
			{
				Facade.Instance.SendNotification(SignInNote.SHOW_SIGNIN_ITEM_INFO, _day);
			}
		}
	}
	
	/// <summary>
	/// Confirm callback of the VIP alert.
	/// </summary>
	void _OnShowChargeDiamond()
	{
		Facade.Instance.SendNotification(SignInNote.SHOW_DIAMONDSHOP);
	}
}
