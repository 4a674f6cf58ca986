/*
 * Shows how many of a goods item the player owns and lists each book turn where it can be
 * obtained, or a notice when there are none. UpdateContent(int) stores the id and the owned stack.
 * The parameterless overload renders from those fields, so it needs the id set first. OnEnable
 * re-renders for a stored nonzero id, and _Dispose clears the id so a later enable does not.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GoodsFromPanel : Panel
{
	Layout_GoodsFromPanel   _mLayout;
	ItemGoods               _selectedGoods;
	int                     _goodsId;
	
	#region Properties
	
	Layout_GoodsFromPanel   _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GoodsFromPanel>();
			}
			return _mLayout;
		}
	}

	public Phalanx			phalanx			{ get { return _layout.phalanx; } }
	public UIButton         btnClose		{ get { return _layout.btnClose; } }
	public UILabel          goodsNameLabel	{ get { return _layout.goodsNameLabel; } }
	public UILabel          goodsNumLabel	{ get { return _layout.goodsNumLabel; } }
	public UISprite         goodsIconSprite	{ get { return _layout.goodsIconSprite; } }
	public UISprite         goodsBorderSprite{ get { return _layout.goodsBorderSprite; } }
	public UISprite			stoneIcon		{ get { return _layout.stoneIcon; } }
	public UILabel			show			{ get { return _layout.show; } }
	#endregion
	
	void OnEnable()
	{
		base.OnEnable();
		if (_goodsId != 0)
		{
			UpdateContent(_goodsId);
		}
	}
	
	protected override void _Init()
	{
		show.gameObject.SetActive(false);
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
	}
	
	protected override void _Dispose()
	{
		_goodsId = 0;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
	}
	
	void _OnBtnCloseClick(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_HERO_SOULSTONE_SOURCE");
	}
	
	public void UpdateContent(int goodsId)
	{
		_goodsId = goodsId;
		_selectedGoods = ItemManager.instance.GetGoods(goodsId);
		UpdateContent();
	}
	
	public void UpdateContent()
	{
		show.gameObject.SetActive(false);
		// A missing stack counts as zero owned.
		var ownedNum = (_selectedGoods == null ? 0 : _selectedGoods.num);
		goodsNameLabel.text = ItemManager.instance.GetGoodsEntity(_goodsId).goods_name;
		goodsNumLabel.text = Basic.Managers.OTManager.Get("have_item_count", ownedNum.ToString());
		// Items with a non-empty part get a chip sprite, with the part shown as a stone icon.
		// Others use the plain icon on a fixed border sprite.
		if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(_goodsId).part))
		{
			UIUtil.SetChipSprite(goodsIconSprite, goodsBorderSprite, ItemManager.instance.GetGoodsEntity(_goodsId).icon, ItemManager.instance.GetGoodsEntity(_goodsId).quality);
			stoneIcon.gameObject.SetActive(true);
			stoneIcon.spriteName = ItemManager.instance.GetGoodsEntity(_goodsId).part;
		}
		else
		{
			goodsIconSprite.spriteName = ItemManager.instance.GetGoodsEntity(_goodsId).icon;
			goodsIconSprite.type = UISprite.Type.Sliced;
			goodsBorderSprite.spriteName = "BG01";
			stoneIcon.gameObject.SetActive(false);
		}
		
        // The dungeon ids are copied into a new list, so the entity's own collection is not
        // touched.
        var turnIds = new List<int>(ItemManager.instance.GetGoodsEntity(_goodsId).dungeon);
		
		if (turnIds.Count > 0)
		{
			phalanx.Reset(turnIds.Count, 1, turnIds.Count);
			// Each grid entry gets the turn id at the same index, and GoodsFromItem works out its
			// open state.
			for (int i = 0; i < phalanx.items.Count; i++)
			{
				Pool.GetComponent<GoodsFromItem>(phalanx.items[i]).UpdateItem(turnIds[i]);
			}
		}
		else
		{
			show.gameObject.SetActive(true);
		}
	}
}
