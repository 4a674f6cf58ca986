/*
 * Shows a grid of every goods template icon as a picker. _Init copies each template's icon name
 * into _iconData, sizes phalanx from that count, then paints one item per icon and hooks its click
 * to a sound. The mask and the close button both recycle the panel to the pool, and _Dispose
 * unhooks the same handlers from the same targets.
 */
using Basic.Managers;
using UnityEngine;
using System.Collections.Generic;

public class GuildMotifyIconPanel : Panel
{
	private const int PURPLE_GRADE = 7;

	private const int PERROWHEROCOUNT = 5;

	private Layout_GuildMotifyIconPanel _mLayout;

	private List<string> _iconData;

	private Layout_GuildMotifyIconPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildMotifyIconPanel>();
			}
			return _mLayout;
		}
	}

	public UIButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}

	public GameObject dragcontent
	{
		get
		{
			return _layout.dragcontent;
		}
	}

	public Phalanx phalanx
	{
		get
		{
			return _layout.phalanx;
		}
	}

	protected override void _Init()
	{
		_iconData = new List<string>();
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickMask;
		var num = 0;
		foreach (var item in TPLManager.instance.goodstplItems)
		{
			_iconData.Add(item.icon);
		}
		num = _iconData.Count;
		if (num == 0)
		{
			phalanx.Reset(0, 0, 0);
		}
		else
		{
			// Below 5 icons the first argument is 1, otherwise num / 5 + 1; for example, 7 icons
			// pass (2, 5, 7) and 3 icons pass (1, 5, 3).
			phalanx.Reset(num / 5 == 0 ? 1 : num / 5 + 1, 5, num);
		}
		for (var i = 0; i < phalanx.items.Count; i++)
		{
			// Reads _iconData by item index, so phalanx.items must not hold more entries than
			// _iconData.
			phalanx.items[i].GetComponent<UISprite>().spriteName = _iconData[i];
			Pool.GetComponent<UIEventListener>(phalanx.items[i]).onClick += _OnIconClick;
			UIUtil.GetChildByName<UISprite>(phalanx.items[i], "Sprite").spriteName = "BG02";
		}
		// Adds the collider only when none is present, because calling AddComponent on every init
		// would stack extra colliders.
		if (dragcontent.GetComponent<BoxCollider>() == null)
		{
			dragcontent.AddComponent<BoxCollider>();
		}
	}

	private void _OnClickMask(GameObject go)
	{
		Pool.Recycle(gameObject);
	}

	private void _OnIconClick(GameObject go)
	{
		Audio.PlayClickOk();
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickMask;
		for (var i = 0; i < phalanx.items.Count; i++)
		{
			Pool.GetComponent<UIEventListener>(phalanx.items[i]).onClick -= _OnIconClick;
		}
	}
}
