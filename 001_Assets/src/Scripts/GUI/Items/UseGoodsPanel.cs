/*
 * A panel for using an amount of one goods item on a hero. Callers set GoodsId (looked up through
 * ItemManager) or Goods, and also HeroId; both goods setters start the amount at the full stack.
 * OnSliderChange scales the amount by numSlider. Confirm sends a use_goods notification carrying
 * the hero ID, goods ID and amount, then recycles the panel, as Cancel does.
 */
using UnityEngine;

public class UseGoodsPanel : Panel {
    Layout_UseGoodsPanel _mLayout;

    private Layout_UseGoodsPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_UseGoodsPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel goodsName {
        get {
            return _layout.goodsName;
        }
    }

    public UILabel goodsNum {
        get {
            return _layout.goodsNum;
        }
    }

    public UIButton btnConfirm {
        get {
            return _layout.btnConfirm;
        }
    }

    public UIButton btnCancel {
        get {
            return _layout.btnCancel;
        }
    }

    public UISlider slider {
        get {
            return _layout.slider;
        }
    }

    public UISlider numSlider {
        get {
            return _layout.numSlider;
        }
    }

    public UISprite icon {
        get {
            return _layout.icon;
        }
    }

    public bool isFromt {
        get {
            return _layout.isFromt;
        }
    }

    public Vector3 isFromtPos{
		get{
			return _layout.isFromtPos;
		}
	}
    #region override

    protected override void _Init() {
        if (isFromt) {
            this.transform.localPosition = isFromtPos;
        }
        // _Dispose removes these same two handlers, so a recycled panel shown again does not fire
        // OnUse twice.
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick += OnUse;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += OnClose;
    }

    protected override void _Dispose() {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick -= OnUse;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= OnClose;
    }
    #endregion
    ushort maxNum;
    ushort currentNum;
    int goodsId;
    string heroId;
    ItemGoods itemGoods;
    public int GoodsId {
        set {
            goodsId = value;
            itemGoods = ItemManager.instance.GetGoods(goodsId);
            // Both counters start at the stack size, so confirming without touching the slider
            // uses the whole stack.
            currentNum = maxNum = itemGoods.num;
            goodsName.text = itemGoods.goodsEntity.goods_name + " ×";
            goodsNum.text = maxNum + string.Empty;
        }
    }


    public ItemGoods Goods
    {
        set
        {
            goodsId = value.goodsId;
            itemGoods = value;
            currentNum = maxNum = itemGoods.num;
            goodsName.text = itemGoods.goodsEntity.goods_name + " ×";
            goodsNum.text = maxNum + string.Empty;
        }
    }


    public string HeroId
    {
        set
        {
            heroId = value;
        }
    }

    public void OnSliderChange(GameObject go) {
        // The cast truncates toward zero: a value of 0.5 with maxNum 7 gives 3, and only a value
        // of 1 reaches the full 7.
        currentNum = (ushort)(numSlider.value * maxNum);
        goodsNum.text = currentNum + string.Empty;
    }

    public void OnUse(GameObject go) {
        // heroId must hold a numeric string; int.Parse throws on null or other text, and then no
        // notification is sent and the panel stays open.
        PureMVC.Patterns.Facade.Instance.SendNotification("use_goods",new int[]{(int)int.Parse(heroId),goodsId,currentNum});
        OnClose(null);
    }

    public void OnClose(GameObject go) {
        Pool.Recycle(this.gameObject);
    }
}
