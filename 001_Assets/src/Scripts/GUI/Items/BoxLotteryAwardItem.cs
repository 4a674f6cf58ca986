/*
 * Shows one prize slot of a box lottery. Awake looks up the child widgets by name once.
 * UpdateBoxLotteryAwardItem then shows either an empty background for a null item or the award's
 * count, icon and grade frame. Goods with a non-empty part go through UIUtil.SetChipSprite and
 * show the part sprite. Other goods get a sliced icon on a BG01 frame tinted with the quality
 * colour.
 */
using UnityEngine;

public class BoxLotteryAwardItem : MonoBehaviour
{
    UILabel _txtCount;
    UISprite _imgIcon;
    UISprite _imgGrade;
    UISprite _imgPart;
    GameObject _goBg;
    GameObject _goAwardParent;

    private void Awake() {
        // The lookups run only here, so UpdateBoxLotteryAwardItem relies on Awake having run
        // before its first call.
        _InitReference();
    }

    private void _InitReference() {
        _goAwardParent = UIUtil.GetChildByName<Transform>(gameObject, "awardItem", true).gameObject;
        _goBg = UIUtil.GetChildByName<Transform>(gameObject, "Bg", true).gameObject;
        _txtCount = UIUtil.GetChildByName<UILabel>(gameObject, "txtCount", true);
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true);
        _imgGrade = UIUtil.GetChildByName<UISprite>(gameObject, "imgGrade", true);
        _imgPart = UIUtil.GetChildByName<UISprite>(gameObject, "imgPart", true);
    }

    public void UpdateBoxLotteryAwardItem(ItemGoods item = null) {
        // Calling with no argument takes this branch: the award group hides and only Bg shows.
        if (item == null) {
            _goAwardParent.SetActive(false);
            _goBg.SetActive(true);
        }
        else {
            _goBg.gameObject.SetActive(false);
            _goAwardParent.SetActive(true);
            _txtCount.text = item.num.ToString();
            if (!string.IsNullOrEmpty(item.goodsEntity.part)) {
                UIUtil.SetChipSprite(_imgIcon, _imgGrade, item.goodsEntity.icon, item.goodsEntity.quality);
                _imgPart.gameObject.SetActive(true);
                _imgPart.spriteName = item.goodsEntity.part;
            }
            else {
                _imgIcon.type = UISprite.Type.Sliced;
                _imgGrade.spriteName = "BG01";
                _imgPart.gameObject.SetActive(false);
                _imgIcon.spriteName = item.goodsEntity.icon;
                _imgGrade.color = ItemManager.instance.GetGradeColor(item.goodsEntity.quality);
            }
        }
    }
}
