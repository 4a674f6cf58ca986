/*
 * Shows one material needed for strengthening: its icon, quality background, part sprite and an
 * owned/needed count. Replace sets the count label, then Attach paints the sprites and keeps the
 * item. Move flies temporary copies of the sprites toward vec3To while fading them out. A click
 * sends STRENGTHEN_PUSH_FORGING_ITEM with the attached item's goods id.
 */
using System;
using UnityEngine;

public class StrengthenMaterialSlot : MonoBehaviour {
    private Layout_StrengthenMaterialSlot _mLayout;
    /// <summary>
    /// Layout_StrengthenMaterialSlot is fetched once and cached; every property below reads through
    /// it.
    /// </summary>
    private Layout_StrengthenMaterialSlot _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_StrengthenMaterialSlot>();
            }
            return _mLayout;
        }
    }
    public string lackColor {
        get {
            return _layout.lackColor;
        }
    }
    public string enoughColor {
        get {
            return _layout.enoughColor;
        }
    }
    public UILabel needNumLabel {
        get {
            return _layout.needNumLabel;
        }
    }
    public Vector3 vec3To {
        get {
            return _layout.vec3To;
        }
    }
    public GameObject goTo {
        get {
            return _layout.goTo;
        }
    } 
    public float facadeAlpha {
        get {
            return _layout.facadeAlpha;
        }
    }
    public UISprite imgIcon {
        get {
            return _layout.imgIcon;
        }
    }
    public UISprite imgBG {
        get {
            return _layout.imgBG;
        }
    }
    public UISprite imgPart {
        get {
            return _layout.imgPart;
        }
    }

    private ItemGoods _item;
    public ItemGoods observedItem {
        get {
            return _item;
        }
    }

    public void Start() {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClick;
    }

    public void Replace(ItemGoods item) {
        throw new System.Exception();
    }

    public void Replace(ItemGoods item, int needNum) {
        string color = enoughColor;
        // The owned count switches to lackColor when item.num is below needNum.
        if (item != null && item.num < needNum) {
            color = lackColor;
        }
        if(item != null) {
            // The owned count is wrapped in the chosen color prefix and closed with NGUI's [-]
            // tag, then "/needNum" follows in enoughColor. Example: num 3 with need 5 gives
            // lackColor + "3[-]" + enoughColor + "/5".
            needNumLabel.text = color + item.num + "[-]" + enoughColor + "/" + needNum.ToString();
        } else {
            needNumLabel.text = lackColor + "[-]" + enoughColor + "/0" + needNum.ToString();
        }
        
        Attach(item);
    }

    public void Replace(int id, int needNum) {
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(id);
        ItemGoods goods = new ItemGoods();
        // Builds goods from the entity's id alone, then shows them against needNum.
        goods.PackagingGoods(new NetProtocol.GoodsArray() { goodsId = entity.id });
        Replace(goods, needNum);
    }

    private void Attach(ItemGoods item) {
        if(item != null) {
            _item = item;
            // Same painting rule as ForgingChainSlot: a non-empty part uses the chip sprite
            // helper, otherwise a simple BG01 background tinted by quality.
            if (!string.IsNullOrEmpty(_item.goodsEntity.part)) {
                UIUtil.SetChipSprite(imgIcon, imgBG, _item.goodsEntity.icon, _item.goodsEntity.quality);
            } else {
                imgIcon.spriteName = _item.goodsEntity.icon;
                imgIcon.type = UISprite.Type.Simple;
                imgBG.spriteName = "BG01";
                imgBG.color = ItemManager.instance.GetGradeColor(_item.goodsEntity.quality);
            }
            imgPart.spriteName = _item.goodsEntity.part;
        } else {
            // A null item clears the icon and background sprite names; the part sprite keeps its
            // previous name.
            _item = null;
            imgIcon.spriteName = string.Empty;
            imgBG.spriteName = string.Empty;
        }
    }

    //移动到合成位置
    public void Move(float duration) {
        _MoveForeground(duration);
    }

    private void _MoveForeground(float duration) {
        // Two new sprites copy the settings of the slot's background and icon at one depth above
        // the originals, so the slot itself stays in place while the copies move.
        GameObject iconObj = new GameObject();
        GameObject bgObj = new GameObject();
        UISprite iconUISprite = iconObj.AddComponent<UISprite>();
        UISprite bgUISprite = bgObj.AddComponent<UISprite>();
        iconUISprite.spriteName = imgBG.spriteName;
        iconUISprite.type = imgBG.type;
        iconUISprite.atlas = imgBG.atlas;
        iconUISprite.height = imgBG.height;
        iconUISprite.width = imgBG.width;
        iconUISprite.depth = imgBG.depth + 1;
        iconUISprite.fillDirection = imgBG.fillDirection;
        iconUISprite.fillAmount = imgBG.fillAmount;
        iconUISprite.color = imgBG.color;
        bgUISprite.spriteName = imgIcon.spriteName;
        bgUISprite.type = imgIcon.type;
        bgUISprite.atlas = imgIcon.atlas;
        bgUISprite.height = imgIcon.height;
        bgUISprite.width = imgIcon.width;
        bgUISprite.depth = imgIcon.depth + 1;
        bgUISprite.fillAmount = imgIcon.fillAmount;
        bgUISprite.fillDirection = imgIcon.fillDirection;
        bgUISprite.color = imgIcon.color;
        // The copies are parented two levels up, under the slot's grandparent, and start at the
        // slot's local position and scale.
        iconObj.transform.parent = gameObject.transform.parent.gameObject.transform.parent.gameObject.transform;
        bgObj.transform.parent = gameObject.transform.parent.gameObject.transform.parent.gameObject.transform;
        iconObj.transform.localScale = gameObject.transform.localScale;
        bgObj.transform.localScale = gameObject.transform.localScale;
        iconObj.transform.localPosition = gameObject.transform.localPosition;
        bgObj.transform.localPosition = gameObject.transform.localPosition;
        TweenPosition.Begin(iconObj, duration, vec3To);
        TweenPosition.Begin(bgObj, duration, vec3To);
        TweenAlpha.Begin(iconObj, duration, facadeAlpha);
        TweenAlpha.Begin(bgObj, duration, facadeAlpha);
        // Both copies are destroyed when the tween duration ends.
        Destroy(iconObj, duration);
        Destroy(bgObj, duration);
    }

    private void _MoveIcon() {

    }

    private void _OnClick(GameObject go) {
        // Needs an attached item; observedItem stays null until Attach receives a non-null item.
        PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_PUSH_FORGING_ITEM",observedItem.goodsEntity.id);
    }
}
