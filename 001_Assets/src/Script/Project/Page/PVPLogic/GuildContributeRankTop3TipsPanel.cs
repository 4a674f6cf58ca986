/*
 * Popup panel that shows a badge and an ordinal text for a top-three guild contribution rank.
 * _PreStart marks it as a popup with a mask, and _Init resolves the widgets and makes a click on
 * the mask close the panel. UpdateContent fills the content from Guild_rankDown.myInfo.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;

public class GuildContributeRankTop3TipsPanel : Panel 
{
	private UILabel _txtCongratlations;
	private UILabel _txtRank;
	private UILabel _txtTips;
	private UISprite _imgRank;
	




	protected override void _PreStart ()
	{
		isPopup = true;
		hasMask = true;
	}
	protected override void _Init ()
	{

		_InitReference();
		_InitListener();
	}

	void _InitReference()
	{
		_txtCongratlations = UIUtil.GetChildByName<UILabel>(gameObject,"txtCongratlations");
		_txtRank = UIUtil.GetChildByName<UILabel>(gameObject,"txtRank");
		_txtTips = UIUtil.GetChildByName<UILabel>(gameObject,"txtTips");
		_imgRank = UIUtil.GetChildByName<UISprite>(gameObject,"imgRank");
	}
	
	protected override void _Dispose ()
	{
		// The mask listener is removed before the base disposal runs.
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
		base._Dispose ();
	}
	void _InitListener ()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
	}

	public void UpdateContent(Guild_rankDown down)
	{
		// Ranks 1 to 3 each pick a badge sprite and a localized suffix text. Any other rank clears
		// both, leaving the panel without a badge.
		switch (down.myInfo.rank_index) 
		{
		case 1:
			_imgRank.spriteName = "gh02";
			_txtRank.text = OTManager.Get("suffix_first");
			break;	
		case 2:
			_imgRank.spriteName = "gh03";
			_txtRank.text = OTManager.Get("suffix_second");
			break;
		case 3:
			_imgRank.spriteName = "gh04";
			_txtRank.text = OTManager.Get("suffix_thrid");
			break;
		default:
			_imgRank.spriteName = string.Empty;
			_txtRank.text =  string.Empty;
			break;
		}

	}



	#region 点击
	void _OnClickMask(GameObject go)
	{
		ToClosePanel();
	}
	#endregion
}
