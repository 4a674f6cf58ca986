/*
 * Abstract base for item slots. Subclasses supply observedItem and Replace. The base lazily caches
 * its Layout_ItemSlot and exposes the icon, part and background sprites, plus a short mark value
 * that callers set and read.
 */
using UnityEngine;

public abstract class ItemSlot : MonoBehaviour {
    Layout_ItemSlot _mLayout;

    private Layout_ItemSlot _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_ItemSlot>();
            }
            return _mLayout;
        }
    }

    public UISprite imgIcon {
        get {
            return _layout.imgIcon;
        }
    }

    public UISprite imgPart {
        get {
            return _layout.imgPart;
        }
    }

    public UISprite imgBG {
        get {
            return _layout.imgBG;
        }
    }

    private short _mark;

    public short mark {
        get {
            return _mark;
        }
        set {
            _mark = value;
        }
    }

    public abstract ItemGoods observedItem { get; }

    //do things when replace a slot with a new item
    public abstract void Replace(ItemGoods item);
}
