/*
 * Popup that shows the details of one sign-in reward chosen by day number. It reads the template
 * at day-1 in the SignInProxy's daily_sign_tpl_list and fills the day label, description, name and
 * icon from that template's goods entry. Clicking the panel's Mask sends HIDE_SIGNIN_ITEM_INFO;
 * the handler is bound in _Init and removed in _Dispose.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SignInRewardItemInfoPanel : Panel 
{
	private Layout_SignInRewardItemInfoPanel _mLayout;

	private Layout_SignInRewardItemInfoPanel _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SignInRewardItemInfoPanel>();
			}
			return _mLayout;
		}
	}
	public SignInProxy proxy
	{
		get{
			return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
		}
	}
	public UILabel txtTimeCount
	{
		get{
			
			return _layout.txtTimeCount;
		}
	}
	public UILabel txtDesdescribe
	{
		get{
			
			return _layout.txtDesdescribe;
		}
	}
	public UILabel txtItemName
	{
		get{
			
			return _layout.txtItemName;
		}
	}
	public UISprite pngItem
	{
		get{
			
			return _layout.pngItem;
		}
	}
	public UISprite pngItemGrade
	{
		get
		{
			
			return _layout.pngItemGrade;
		}
	}
	public UISprite imgPart
	{
		get
		{
			return _layout.imgPart;
		}
	}
	protected override   void _Init()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
	}
	protected override   void _Dispose () 
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
	}
	
	private void _OnClickMask(GameObject go)
	{
		Facade.Instance.SendNotification(SignInNote.HIDE_SIGNIN_ITEM_INFO);
	}
	
	/// <summary>
	/// day is 1-based and must lie between 1 and the list length; for example day 3 reads
	/// daily_sign_tpl_list[2].
	/// </summary>
	public void UpdateSignInRewardItemInfoPanel (int day)
	{
		txtTimeCount.text = day.ToString();
		txtDesdescribe.text = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).desc1;
		txtItemName.text = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).goods_name;

		// Chip items show the part overlay over a chip sprite; other items hide the overlay and
		// tint the grade frame by quality.
		if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).part))
		{
			UIUtil.SetChipSprite(pngItem,pngItemGrade,ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).icon,ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).quality);
			imgPart.gameObject.SetActive(true);
			imgPart.spriteName = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).part;
		}
		else
		{
			imgPart.gameObject.SetActive(false);
			pngItem.spriteName = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).icon;
			pngItemGrade.color = ItemManager.instance.GetGradeColor(ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day-1].good_id).quality);
		}
	}
}
