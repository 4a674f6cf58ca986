/*
 * Shows the player's inventory from ItemManager.instance.goods in a four-column grid, filtered by
 * the tab the player picks. Opening the panel selects the All tab. Each tab click outlines that
 * tab's sprite through a MutualDepthController, rebuilds the grid for the tab's set of goods
 * types, and stores the set so UpdateContent can redraw it later. _Init pushes a town UI state and
 * registers click handlers, and _Dispose removes the same handlers and pops the same state, so the
 * two stay paired.
 */
using Client;
using Hellfire;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackpackPanel : Panel
{
    private Layout_BackpackPanel _mLayout;

    /// <summary>
    /// Filter used by the last grid build; it is null until UpdateContentByGoodsType first runs,
    /// which _Opened does with ALL.
    /// </summary>
    private ItemGoods.GoodsType[] _nowShowGoodsTypes;
    
    /// <summary>
    /// Outlines whichever of the five tab sprites is selected; it is built in _Init and reset in
    /// _Dispose.
    /// </summary>
    private MutualDepthController _layerManager;

    private Layout_BackpackPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BackpackPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Each public getter from here on reads straight through the cached layout component, so the
    /// panel keeps no copies of these values.
    /// </summary>
    public AsynPhalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    public UIButton allBtn
    {
        get
        {
            return _layout.allBtn;
        }
    }

    public UIButton materialsBtn
    {
        get
        {
            return _layout.materialsBtn;
        }
    }

    public UIButton chipsBtn
    {
        get
        {
            return _layout.chipsBtn;
        }
    }

    public UIButton consumableBtn
    {
        get
        {
            return _layout.consumableBtn;
        }
    }

    public UIButton equipmentBtn
    {
        get
        {
            return _layout.equipmentBtn;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    public UIButton btnWebClose
    {
        get
        {
            return _layout.btnWebClose;
        }
    }

    public UIScrollView mainScrollView
    {
        get
        {
            return _layout.mainScrollView;
        }
    }

    public UISprite bgSprite
    {
        get
        {
            return _layout.bgSprite;
        }
    }

    /// <summary>
    /// Depth passed to Outline for a selected tab; the close button passes 1 instead.
    /// </summary>
    public int offsetDepth
    {
        get
        {
            return _layout.offsetDepth;
        }
    }

    public Color hoverColor
    {
        get
        {
            return _layout.hoverColor;
        }
    }

    public String offsetSpriteName
    {
        get
        {
            return _layout.offsetSpriteName;
        }
    }

    public int offsetWidth
    {
        get
        {
            return _layout.offsetWidth;
        }
    }

    /// <summary>
    /// _InitLayerManager must run before Outline, which works on the controller it creates. The All
    /// tab is outlined here to match the ALL filter that _Opened applies.
    /// </summary>
    protected override void _Init()
    {
        
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        _RegisterButtonEvent();

        _InitLayerManager();
        _layerManager.Outline(allBtn.gameObject.GetComponentInChildren<UISprite>(),offsetDepth, true);
    }

    protected override void _Opened()
    {
        base._Opened();

        UpdateContentByGoodsType(new ItemGoods.GoodsType[] { ItemGoods.GoodsType.ALL });
    }

    private void _InitLayerManager()
    {
        _layerManager = new MutualDepthController();
        _layerManager.Add(allBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(materialsBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(chipsBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(consumableBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(equipmentBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
    }

    /// <summary>
    /// Rebuilds the grid with the stored filter. It relies on a filter having been applied already,
    /// because the stored array starts out null.
    /// </summary>
    public void UpdateContent()
    {
        UpdateContentByGoodsType(_nowShowGoodsTypes);
    }

    /// <summary>
    /// Keeps a good when its type is in goodsTypes, or keeps every good when ALL is among them; an
    /// empty array keeps nothing. Goods stay in ItemManager's order.
    /// </summary>
    public void UpdateContentByGoodsType(params ItemGoods.GoodsType[] goodsTypes)
    {
        System.Collections.Generic.List<ItemGoods> filteredGoods = new System.Collections.Generic.List<ItemGoods>();

        foreach (var it in ItemManager.instance.goods)
        {
            if (!Array.Exists(goodsTypes, type => type == it.goodsType) 
                && !Array.Exists(goodsTypes, type => type == ItemGoods.GoodsType.ALL))
                {
                continue;
            }

            filteredGoods.Add(it);
        }

        // Rows round up: 9 goods give (9-1)/4+1 = 3 rows and 8 goods give 2. Zero goods give
        // (-1)/4+1 = 1, because integer division truncates toward zero.
        int totalCount = filteredGoods.Count;
        int column = 4;
        phalanx.Build<BackPackItemSlot, ItemGoods>((totalCount - 1) / column + 1, column, filteredGoods.ToArray());

        // The scroll view is reset after each rebuild so that a new filter is shown from the start
        // of the list.
        mainScrollView.ResetPosition();

        _nowShowGoodsTypes = goodsTypes;
    }

    /// <summary>
    /// Undoes _Init in reverse order: clears the outline controller, detaches the handlers and pops
    /// the town UI state pushed there.
    /// </summary>
    protected override void _Dispose()
    {
        _layerManager.Reset();
        _RemoveButtonEvent();
        
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

    }

    /// <summary>
    /// Each tab handler plays the click sound, outlines the clicked tab and rebuilds the grid. The
    /// chips and equipment tabs pass a single type through the params array.
    /// </summary>
    private void _OnClickAllBtn(GameObject go)
    {
        _PlayOnClickBtnSound();

        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
        UpdateContentByGoodsType(new ItemGoods.GoodsType[] { ItemGoods.GoodsType.ALL });
    }

    private void _OnClickMaterialBtn(GameObject go)
    {
        _PlayOnClickBtnSound();

        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
        UpdateContentByGoodsType(new ItemGoods.GoodsType[] { ItemGoods.GoodsType.MATERIALS });
    }

    private void _OnClickChipsBtn(GameObject go)
    {
        _PlayOnClickBtnSound();

        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
        UpdateContentByGoodsType(ItemGoods.GoodsType.CHIPS);
    }

    private void _OnClickConsumableBtn(GameObject go)
    {
        _PlayOnClickBtnSound();

        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
        // The consumable tab groups four goods types, so packages and garbage appear beside
        // consumables.
        UpdateContentByGoodsType(new ItemGoods.GoodsType[] { ItemGoods.GoodsType.CONSUMABLE, 
            ItemGoods.GoodsType.GARBAGE, 
            ItemGoods.GoodsType.GOODS_TYPE_PACKAGE,
            ItemGoods.GoodsType.GOODS_TYPE_VIRTUAL_PACKAGE,
        });
    }

    private void _OnClickEquipmentBtn(GameObject go)
    {
        _PlayOnClickBtnSound();

        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
        UpdateContentByGoodsType(ItemGoods.GoodsType.EQUIPMENTS);
    }

    /// <summary>
    /// Closing outlines the close button at depth 1, plays the return sound and requests
    /// HIDE_BACKPACK through the facade.
    /// </summary>
    private void _OnClickCloseBtn(GameObject go)
    {
        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), 1, true);

        Audio.PlayClickReturn();
        Facade.Instance.SendNotification("HIDE_BACKPACK");
    }

    private void _PlayOnClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    /// <summary>
    /// Each handler added here is removed, one for one, in _RemoveButtonEvent.
    /// </summary>
    private void _RegisterButtonEvent()
    {
        Pool.GetComponent<UIEventListener>(allBtn).onClick += _OnClickAllBtn;
        Pool.GetComponent<UIEventListener>(materialsBtn).onClick += _OnClickMaterialBtn;
        Pool.GetComponent<UIEventListener>(chipsBtn).onClick += _OnClickChipsBtn;
        Pool.GetComponent<UIEventListener>(consumableBtn).onClick += _OnClickConsumableBtn;
        Pool.GetComponent<UIEventListener>(equipmentBtn).onClick += _OnClickEquipmentBtn;

        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickCloseBtn;
    }

    private void _RemoveButtonEvent()
    {
        Pool.GetComponent<UIEventListener>(allBtn).onClick -= _OnClickAllBtn;
        Pool.GetComponent<UIEventListener>(materialsBtn).onClick -= _OnClickMaterialBtn;
        Pool.GetComponent<UIEventListener>(chipsBtn).onClick -= _OnClickChipsBtn;
        Pool.GetComponent<UIEventListener>(consumableBtn).onClick -= _OnClickConsumableBtn;
        Pool.GetComponent<UIEventListener>(equipmentBtn).onClick -= _OnClickEquipmentBtn;

        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickCloseBtn;
    }
}
