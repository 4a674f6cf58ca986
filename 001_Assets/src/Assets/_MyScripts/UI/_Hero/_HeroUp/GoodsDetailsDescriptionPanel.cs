/*
 * A closable panel that lists the equipment a selected goods entity can be used to forge.
 * Assigning goodsEntity refreshes the list at once, so the panel must already be laid out by then.
 * The close button's click handler is added in _Init and removed in _Dispose.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GoodsDetailsDescriptionPanel : Panel
{
	Layout_GoodsDetailsDescriptionPanel	_mLayout;
	GoodsDetailsDescriptionItem         _detailItem;
	GoodsEntity                         _goodsEntity;

	#region Properties
	
	Layout_GoodsDetailsDescriptionPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GoodsDetailsDescriptionPanel>();
			}
			return _mLayout;
		}
	}
	
	public UIButton closeBtn
	{
		get
		{
			return _layout.closeBtn;
		}
	}
	
	public GoodsDetailsDescriptionItem detailItem
	{
		get
		{
			if (_detailItem == null)
			{
				_detailItem = Pool.GetComponent<GoodsDetailsDescriptionItem>(_layout.detailItem);
			}
			return _detailItem;
		}
	}
	
	public UIScrollView scrollView
	{
		get
		{
			return _layout.scrollView;
		}
	}
	
	public GoodsEntity goodsEntity
	{
		get
		{
			return _goodsEntity;
		}
		set
		{
			_goodsEntity = value;
			_UpdateContent();
		}
	}
	
	#endregion //Properties
	
	protected override void _Init()
	{
		base._Init();

		_AddButtonsEvents();
	}
	
	protected override void _Dispose()
	{
		base._Dispose();

		_RemoveButtonsEvents();
	}

	void _UpdateContent()
	{
		// The scroll view is reset so a new entity's list starts at the top instead of the old
		// scroll offset.
		scrollView.ResetPosition();

		var forgeIds = ItemManager.instance.GetCanForingEquipIds(goodsEntity.id);
		var forgeCount = forgeIds.Count;
		detailItem.nameLabel.text = OTManager.Get("goods_can_forge");
		var dynamicLength = forgeCount;
		// The background grows by 85 per forgeable entry on top of a base of 40. Example: 3
		// entries give 40 + 85*3 = 295.
		detailItem.iconSprite.height = 40 + 85 * dynamicLength;
		detailItem.UpdateContent(forgeIds, 1);
		detailItem.gameObject.SetActive(true);
	}

	void _OnClickCloseBtn(GameObject go)
	{
		Audio.PlayClickReturn();
		ToClosePanel();
	}
	
	void _AddButtonsEvents()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickCloseBtn;
	}
	
	void _RemoveButtonsEvents()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickCloseBtn;
	}
}
