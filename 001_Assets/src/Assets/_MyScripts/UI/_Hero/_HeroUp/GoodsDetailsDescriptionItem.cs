/*
 * Fills a grid with one entry per id, either goods or book turns depending on type, and shows an
 * empty-state label when the list is empty.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GoodsDetailsDescriptionItem : MonoBehaviour
{
	Layout_GoodsDetailsDescriptionItem  _mLayout;
	
	#region Properties
	
	Layout_GoodsDetailsDescriptionItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GoodsDetailsDescriptionItem>();
			}
			return _mLayout;
		}
	}
	
	public UISprite iconSprite
	{
		get
		{
			return _layout.iconSprite;
		}
	}
	
	public UILabel  nameLabel
	{
		get
		{
			return _layout.nameLabel;
		}
	}
	
	public PhalanxBox ph
	{
		get
		{
			return _layout.ph;
		}
	}

	public UILabel labelEmpty
	{
		get { return _layout.labelEmpty; }
	}

	#endregion //Properties
	
	public void UpdateContent(List<int> eq, int type)
	{
		// The grid is sized to the list length first, so items[i] exists for every index in the
		// loop below.
		ph.Reset(eq.Count, 1, eq.Count);
		labelEmpty.gameObject.SetActive(false);
		if (eq.Count > 0)
		{
			for (int i = 0; i < eq.Count; i++)
			{
				// Type 1 treats the ids as goods ids and shows each item's icon, name and quality.
				if (type == 1)
				{
					int goodsId = eq[i];
					GoodsEntity ge = ItemManager.instance.GetGoodsEntity(goodsId);
					Pool.GetComponent<GoodsItem>(ph.items[i]).UpdateContent(ge.icon.ToString(), ge.goods_name, ge.quality, type);
				}
				else if (eq.Count > 0)
				{
					// For other types the ids are book turn ids. Each entry gets the turn's short
					// name, with an elite suffix for elite turns, and fixed icon and quality
					// values.
					var view = BookManager.instance.GetBookTurn(eq[i]);
					var isei = view.type == DotaType.Elite ? "(" + OTManager.Get("Hero_elite") + ")" : string.Empty;
					Pool.GetComponent<GoodsItem>(ph.items[i]).UpdateContent("1001", view.turn.sname + isei, 1, type);
				}
				else
				{
					labelEmpty.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			labelEmpty.gameObject.SetActive(true);
		}
	}
}
