/*
 * Lets the player choose how many units of one goods to sell, then sends the sale request. Setting
 * GoodsId loads the entity and the owned count and resets the choice. The plus and minus buttons
 * step _sellNum by unit, once per short tap or repeatedly through a coroutine while held, and the
 * max button jumps to the full stock. Every change refreshes the count and total labels. OnSell
 * sends sell_goods once and then ignores further clicks until _Dispose clears _isClicked.
 */
using UnityEngine;
using System.Collections;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SellGoodsPanel : Panel
{
    /// <summary>
    /// Step size for the plus and minus buttons; minus applies it negated.
    /// </summary>
    public ushort unit = 1;

    private Layout_SellGoodsPanel _mLayout;
    private Layout_SellGoodsPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = base.GetComponent<Layout_SellGoodsPanel>();
            return _mLayout;
        }
    }

    public UILabel goodsName
    {
        get { return _layout.goodsName; }
    }

    public UILabel goodsNum
    {
        get { return _layout.goodsNum; }
    }

    public UILabel sellPrice
    {
        get { return _layout.sellPrice; }
    }

    public UILabel totalPrice
    {
        get { return _layout.totalPrice; }
    }

    public UIButton btnConfirm
    {
        get { return _layout.btnConfirm; }
    }

    public UIButton btnCancel
    {
        get { return _layout.btnCancel; }
    }

    public UISprite icon
    {
        get { return _layout.icon; }
    }
    public UISprite border
    {
        get { return _layout.border; }
    }
    public UISprite partSprite
    {
        get { return _layout.partSprite; }
    }

    public UILabel sellNumLabel
    {
        get { return _layout.sellNumLabel; }
    }

    public UIButton addNumBtn
    {
        get { return _layout.addNumBtn; }
    }

    public UIButton subNumBtn
    {
        get { return _layout.subNumBtn; }
    }

    public UIButton maxNumBtn
    {
        get { return _layout.maxNumBtn; }
    }

    public float longPressDelay
    {
        get { return _layout.longPressDelay; }
    }

    public float frequency
    {
        get { return _layout.frequency; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick += this.OnSell;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += this.OnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick += OnClose;
        Pool.GetComponent<UIEventListener>(addNumBtn).onPress += _OnPressAddBtn;
        Pool.GetComponent<UIEventListener>(subNumBtn).onPress += _OnPressSubBtn;
        Pool.GetComponent<UIEventListener>(maxNumBtn).onClick += _OnClickMaxBtn;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        // Clearing the flag here lets OnSell send a request again the next time the panel is used.
        _isClicked = false;
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick -= this.OnSell;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= this.OnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClose;
        Pool.GetComponent<UIEventListener>(addNumBtn).onPress -= _OnPressAddBtn;
        Pool.GetComponent<UIEventListener>(subNumBtn).onPress -= _OnPressSubBtn;
        Pool.GetComponent<UIEventListener>(maxNumBtn).onClick -= _OnClickMaxBtn;
    }

    private bool _isRuning;
    private int _maxNum;
    private int _goodsId;
    private int _price;
    private int _sellNum;
    private bool _isClicked;
    private bool _isPressed;
    private int _realUnit;

    private GoodsEntity _goodsEntity;
    private ItemGoods _itemGoods;

    public int GoodsId
    {
        set 
        {
            _goodsId = value;
            _goodsEntity = ItemManager.instance.GetGoodsEntity(_goodsId);
            _itemGoods = ItemManager.instance.GetGoods(_goodsId);
            _maxNum = _itemGoods != null ? _itemGoods.num : 0;
            // Starts at one unit, or at zero when nothing is owned, since Math.Min(1, 0) is 0.
            _sellNum = Math.Min(1, _maxNum);
            _price = _goodsEntity.sell_price;
           
            goodsName.text = _goodsEntity.goods_name;
            goodsNum.text = Basic.Managers.OTManager.Get("have_item_count", _maxNum.ToString());
            sellPrice.text = _price.ToString();
            _UpdateTotalPrice();
            _UpdateSellNumLabel();
            _UpdateItemIcon();
        }
    }
    private void _UpdateItemIcon()
    {
        if (!string.IsNullOrEmpty(_goodsEntity.part))
        {
            UIUtil.SetChipSprite(icon, border, _goodsEntity.icon, _goodsEntity.quality);
        }
        else
        {
            icon.type = UISprite.Type.Sliced;
            border.spriteName = "BG01";
            icon.spriteName = _goodsEntity.icon;
            border.color = ItemManager.instance.GetGradeColor(_goodsEntity.quality);
        }
        partSprite.spriteName = _goodsEntity.part;
    }
    private void _UpdateSellNumLabel()
    {
        sellNumLabel.text = _sellNum + "/" + _maxNum;
    }
    private void _OnPressAddBtn(GameObject go, bool state)
    {
        _realUnit = unit;
        _OnPressBtn(go, state);
    }

    private void _OnPressSubBtn(GameObject go, bool state)
    {
        // unit is a ushort, so negating it gives an int: with unit 1, _realUnit becomes -1.
        _realUnit = -unit;
        _OnPressBtn(go, state);
    }

    private float _time;
    /// <summary>
    /// A press records its time and starts the repeat coroutine. On release, a hold shorter than
    /// longPressDelay counts as exactly one step. A longer hold adds nothing more here, because the
    /// coroutine already stepped while _isPressed was true. With a 0.5 s delay, a 0.2 s tap changes
    /// the count by one.
    /// </summary>
    private void _OnPressBtn(GameObject go, bool state)
    {
        _isPressed = state;
        if (state)
        {
            _time = Time.realtimeSinceStartup;
            StartCoroutine(_ChangeSellNum());
        }
        else
        {
            if (Time.realtimeSinceStartup - _time < longPressDelay)
            {
                _DoChangeSellNum();
                _time = 0;
            }
            else
            {
                _time = Time.realtimeSinceStartup;
                return;
            }
        }
    }

    private IEnumerator _ChangeSellNum()
    {
        // _isRuning stops a second press from starting another loop while one is running. The loop
        // ends at its first check after release.
        if (!_isRuning)
        {
            _isRuning = true;
            // The first repeat comes after longPressDelay, then one every frequency seconds.
            // Holding for delay + 2 × frequency gives about three steps.
            yield return new WaitForSeconds(longPressDelay);
            while (_isPressed)
            {
                _DoChangeSellNum();
                yield return new WaitForSeconds(frequency);
            }
            _isRuning = false;
        }
    }

    private void _DoChangeSellNum()
    {
        // Keeps the count within 1 to _maxNum. With 5 owned, a plus step at 5 is ignored and a
        // minus step at 1 is ignored. With none owned, every step fails, so the count stays 0.
        if (_sellNum + _realUnit >= 1 && _sellNum + _realUnit <= _maxNum)
        {
            _sellNum += _realUnit;
            _UpdateSellNumLabel();
            _UpdateTotalPrice();
        }
    }

    private void _UpdateTotalPrice()
    {
        // The total is units times unit price; for example, 3 × 20 shows 60.
        totalPrice.text = _sellNum * _price + string.Empty;
    }

    private void _OnClickMaxBtn(GameObject go)
    {
        Audio.PlayClickOk();
        // Changes and relabels only when not already at the maximum. The total is written inline
        // with the same formula as _UpdateTotalPrice.
        if (_sellNum != _maxNum)
        {
            _sellNum = _maxNum;
            _UpdateSellNumLabel();
            totalPrice.text = _sellNum * _price + string.Empty;
        }
    }

    public void OnSell(GameObject go)
    {
        if (_isClicked)
            return;
        // A zero count, as when nothing is owned, shows a notice instead of selling. _isClicked is
        // set only after a request has actually been sent.
        if (_sellNum > 0)
        {
            Facade.Instance.SendNotification("sell_goods", new int[] { _goodsId, _sellNum });
            _isClicked = true;
        }
        else
        {
            Pool.GetUI<Notify>("GUI_Notify", true).SetNotify(Basic.Managers.OTManager.Get("goods_sale_num_must_more_than"), null);
        }
    }
    public void OnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("CLOSE_SELL_GOODS_PANEL");
    }
}
