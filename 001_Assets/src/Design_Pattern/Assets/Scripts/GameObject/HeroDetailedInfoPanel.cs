/*
 * Runs a hero detail panel that steps through a filtered hero list and passes each change to
 * sibling panels through PureMVC notifications. _Init hooks the close button, the left and right
 * pointers and two effect events, and _Dispose removes exactly those handlers, so the two must be
 * changed together. UpdateHeroDetailedInfo must run after tplID is set, because it finds that
 * hero's position in the filtered list. The pointer handlers step from that position and send the
 * new template ID to the atlas, single-detail, skill and all-hero panels.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;

public class HeroDetailedInfoPanel : Panel
{
	/// <summary>
	/// Mode codes handed to the item's ShowAdvanceFx and Show, so one item can tell the advance
	/// effect from the evolution effect.
	/// </summary>
	public const byte ADVANCE = 1;			// 进阶
	public const byte EVOLUTION = 2;		// 进化

	private Layout_HeroDetailedInfoPanel _mLayout;
	/// <summary>
	/// The layout component is fetched on first use and then cached; every UI accessor in the class
	/// goes through it.
	/// </summary>
	private Layout_HeroDetailedInfoPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_HeroDetailedInfoPanel>();
			}
			return _mLayout;
		}
	}
	public UIButton btnClose { get { return _layout.btnClose; } }


	/// <summary>
	/// Must be set by the caller before UpdateHeroDetailedInfo reads it.
	/// </summary>
	public int tplID;
	/// <summary>
	/// Position of the shown hero inside proxy.GetFilterHeroes; the pointer handlers wrap it around
	/// that list.
	/// </summary>
	private int _openHeroIndex;
	private HeroDetailedInfoItem _heroDetailedInfoItem;
	/// <summary>
	/// Built on first access from the layout object, so the first effect event or _Opened call
	/// creates it.
	/// </summary>
	public HeroDetailedInfoItem heroDetailedInfoItem
	{
		get
		{
			if (_heroDetailedInfoItem == null)
			{
				_heroDetailedInfoItem = Pool.GetComponent<HeroDetailedInfoItem>(_layout.heroDetailedInfoItem);
			}
			return _heroDetailedInfoItem;
		}
	}
	public GameObject goLeftPointer { get { return _layout.goLeftPointer; } }
	public GameObject goRightPointer { get { return _layout.goRightPointer; } }

	/// <summary>
	/// Looked up from the facade on every access, not cached.
	/// </summary>
	public HeroProxy proxy { get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }

	HeroProxy.FilterType _filterType;

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;

		Pool.GetComponent<UIEventListener>(goRightPointer).onClick += _OnBtnRightClick;
		Pool.GetComponent<UIEventListener>(goLeftPointer).onClick += _OnBtnLeftClick;

		// Both effect events must carry an int as their first argument, because the handlers cast
		// args[0].
		EventManager.instance.AddEventListener(EventManager.instance, "FX_ADVANCE", _ShowAdvanceFx);							// 特效（进阶）
		EventManager.instance.AddEventListener(EventManager.instance, "FX_EVOLUTION", _ShowEvolution);							// 特效（进化）
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;

		Pool.GetComponent<UIEventListener>(goRightPointer).onClick -= _OnBtnRightClick;
		Pool.GetComponent<UIEventListener>(goLeftPointer).onClick -= _OnBtnLeftClick;

		EventManager.instance.RemoveEventListener(EventManager.instance, "FX_ADVANCE", _ShowAdvanceFx);
		EventManager.instance.RemoveEventListener(EventManager.instance, "FX_EVOLUTION", _ShowEvolution);
	}

	protected override void _Opened()
	{
		base._Opened();
		heroDetailedInfoItem.OnClickAltas();
	}

	/// <summary>
	/// 特效（进化）
	/// </summary>
	private void _ShowEvolution(params object[] args)
	{
		// The effect starts at once, and the Show coroutine runs on the Engine instance rather
		// than on this panel's GameObject.
		heroDetailedInfoItem.ShowAdvanceFx((int)args[0], EVOLUTION);
		Engine.Instance.StartCoroutine(heroDetailedInfoItem.Show((int)args[0], EVOLUTION));
	}

	/// <summary>
	/// 特效（进阶）
	/// </summary>
	private void _ShowAdvanceFx(params object[] args)
	{
		heroDetailedInfoItem.ShowAdvanceFx((int)args[0], ADVANCE);
		Engine.Instance.StartCoroutine(heroDetailedInfoItem.Show((int)args[0], ADVANCE));
	}

	public void OnBtnCloseClick()
	{
		_OnBtnCloseClick(gameObject);
	}

	/// <summary>
	/// Hides the whole group of hero panels, then closes the item; OnBtnCloseClick routes here when
	/// code rather than a click closes the panel.
	/// </summary>
	private void _OnBtnCloseClick(GameObject go)
	{
		Audio.PlayClickClose();
		Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
		Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
		Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
		Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
		heroDetailedInfoItem.Close();
	}

	void _OnBtnRightClick(GameObject go)
	{
		List<HeroData> heros = proxy.GetFilterHeroes(_filterType);
		// Wraps forward. With 5 heroes, index 4 becomes 5, and 5 % 5 gives 0. The list is fetched
		// again on every click.
		_openHeroIndex++;
		_openHeroIndex = _openHeroIndex % heros.Count;

		UpdateAllInfo(heros[_openHeroIndex].tplID);
		proxy.UploadPushSkills();
	}

	void _OnBtnLeftClick(GameObject go)
	{
		List<HeroData> heros = proxy.GetFilterHeroes(_filterType);
		_openHeroIndex--;
		// Wraps backward. With 5 heroes, index 0 becomes -1, and adding 5 gives 4.
		if (_openHeroIndex < 0)
		{
			_openHeroIndex += heros.Count;
		}
		UpdateAllInfo(heros[_openHeroIndex].tplID);
		proxy.UploadPushSkills();
	}

	private void UpdateAllInfo(int tplID)
	{
		Facade.Instance.SendNotification("UPDATE_HERO_ALTAS_PANEL", tplID);
		Facade.Instance.SendNotification("UPDATE_ONE_HERO_DETAIL_PANEL", tplID);
		Facade.Instance.SendNotification("MOVE_SKILL_CONTENT", tplID);
		Facade.Instance.SendNotification("UPDATE_ALLHERO_DETAIL_PANEL", tplID);
	}

	public void UpdateHeroDetailedInfo()
	{
		// FindIndex gives -1 when tplID is not in the filtered list; a right click from there
		// lands on index 0.
		_openHeroIndex = proxy.GetFilterHeroes(_filterType).FindIndex(e => e.tplID == tplID);
		heroDetailedInfoItem.UpdateHeroDetailedInfoItem(tplID);
	}

	protected override void OnDestroy() 
	{
		base.OnDestroy();
	}
}
