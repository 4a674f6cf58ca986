/*
 * Fills one lottery reward cell from an ItemGoods. Child widgets are looked up by name on the
 * first update, and _isInit records that this is done. Each update then sets the scale, the count,
 * the nonius sprite's visibility, and either a part-style icon or a sliced icon on a BG01 frame
 * tinted by quality.
 */
using UnityEngine;

public class BoxLotteryItems : MonoBehaviour {
    Layout_BoxLotteryItems _mLayout;

    public UILabel _txtNum;
    public UISprite _imgFrame;
    public UISprite _imgIcon;
    public UISprite _imgPart;
    public UISprite _imgNonius;

    private bool _isInit;

    private Layout_BoxLotteryItems _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_BoxLotteryItems>();
            }
            return _mLayout;
        }
    }

    private void _InitReference() {
        _isInit = true;
        // These lookups replace any values already held in the public widget fields.
        _txtNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtCount");
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon");
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgGrade");
        _imgPart = UIUtil.GetChildByName<UISprite>(gameObject, "imgPart");
        _imgNonius = UIUtil.GetChildByName<UISprite>(gameObject, "imgNonius");
    }

    public void UpdateBoxLotteryItems(ItemGoods good, float scale, bool showImgNonius) {
        // The lookup runs here instead of in Awake, so the first update works even if the object
        // has never been active.
        if (!_isInit) {
            _InitReference();
        }
        _imgNonius.enabled = showImgNonius;
        // Uniform scale: a scale of 0.8 gives a localScale of (0.8, 0.8, 0.8).
        gameObject.transform.localScale = Vector3.one * scale;
        
        _txtNum.text = good.num.ToString();
        if (!string.IsNullOrEmpty(good.goodsEntity.part)) {
            UIUtil.SetChipSprite(_imgIcon, _imgFrame, good.goodsEntity.icon, good.goodsEntity.quality);
            _imgPart.gameObject.SetActive(true);
            _imgPart.spriteName = good.goodsEntity.part;
        }
        else {
            _imgIcon.type = UISprite.Type.Sliced;
            _imgFrame.spriteName = "BG01";
            _imgPart.gameObject.SetActive(false);
            _imgIcon.spriteName = good.goodsEntity.icon;
            _imgFrame.color = ItemManager.instance.GetGradeColor(good.goodsEntity.quality);
        }
    }

    public void UpdateBoxLotteryItemsState(bool isEnable) {
        // Only toggles the nonius sprite, which the first UpdateBoxLotteryItems call assigns
        // through the lookup.
        _imgNonius.enabled = isEnable;    
    }

}
