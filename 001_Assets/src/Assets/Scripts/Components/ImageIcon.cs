/*
 * Shows an item slot from an item id. It picks the icon, the grade background, an optional part
 * overlay and a count. Clicking it opens the GUI_WipeRewardItemInfoPanel popup for the looked-up
 * item. The click handler is added on enable and removed on disable or destroy, so re-enabling
 * never stacks handlers.
 */
using UnityEngine;

public class ImageIcon : MonoBehaviour {

    /// <summary>
    /// Set by the last UpdateContent and passed to the popup on click. It stays null if the lookup
    /// failed, and WipeRewardInfo then just logs and returns.
    /// </summary>
    GoodsEntity itemInfo;

    private Layout_ImageIcon _mLayout;
    private Layout_ImageIcon _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_ImageIcon>();
            }
            return _mLayout;
        }
    }


    public UISprite imgIcon { get { return _layout.imgIcon; } }

    public UILabel txtCount { get { return _layout.txtCount; } }

    public UISprite imgGrade { get { return _layout.imgGrade; } }

    public UISprite imgPart { get { return _layout.imgPart; } }

    public void UpdateContent(int itemId, int count = 1) {

        itemInfo = ItemManager.instance.GetGoodsEntity(itemId);
        if (itemInfo != null) {
			// The part overlay is hidden first so a reused icon does not keep a previous item's
			// part.
			imgPart.gameObject.SetActive(false);
			if (!string.IsNullOrEmpty (itemInfo.part)) {
				// Items with a part go through the chip sprite helper. Other items use their own
				// icon on a "BG01" background tinted by quality.
				UIUtil.SetChipSprite(imgIcon, imgGrade, itemInfo.icon, itemInfo.quality);
				if (imgPart != null) {
					imgPart.gameObject.SetActive(true);
					imgPart.spriteName = itemInfo.part;
				}
			} else {
				imgIcon.spriteName = itemInfo.icon;
				imgGrade.color = ItemManager.instance.GetGradeColor(itemInfo.quality);
				imgGrade.spriteName = "BG01";
			}

			// The count label shows only for stacks larger than one, so the default count of 1
			// hides it.
			if (count > 1) {
                txtCount.enabled = true;
                txtCount.text = count.ToString();
            } else {
                txtCount.enabled = false;
            }
        } else {
            Debug.LogError("未找到物品，物品ID为:" + itemId);
        }
    }

    private void OnEnable() {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnItemClick;
    }
    private void _OnItemClick(GameObject go) {
        Pool.GetUI("GUI_WipeRewardItemInfoPanel").GetComponent<WipeRewardInfo>().UpdateWipeRewardInfo(itemInfo);
    }

    private void OnDestroy() {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnItemClick;
    }
    private void OnDisable() {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnItemClick;
    }
}
