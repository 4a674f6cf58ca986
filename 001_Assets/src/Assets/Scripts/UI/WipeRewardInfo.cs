/*
 * Popup describing a goods item: its name, description, sell price, icon and optional part
 * overlay. A click on the mask closes it.
 */
using UnityEngine;

public class WipeRewardInfo : Panel {

    private Layout_WipeRewardInfo _mLayout;
    private Layout_WipeRewardInfo _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_WipeRewardInfo>();
            }
            return _mLayout;
        }
    }

    public UILabel txtItemName { get { return _layout.txtItemName; } }

    public UISprite pngItemIcon { get { return _layout.pngItemIcon; } }

    public UISprite pngItemGrade { get { return _layout.pngItemGrade; } }

    public UILabel txtItemDes { get { return _layout.txtItemDes; } }

    public UILabel txtItemPrice { get { return _layout.txtItemPrice; } }

    public UISprite imgPart { get { return _layout.imgPart; } }

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }
    /// <summary>
    /// The mask handler is removed only while the mask still exists.
    /// </summary>
    protected override void _Dispose() {
        if (Mask != null) {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        }
    }
    void _OnMaskClick(GameObject go) {
        ToClosePanel();
    }

    public void UpdateWipeRewardInfo(GoodsEntity rewardInfo) {
        // A null item is logged and leaves the previous content shown.
        if (rewardInfo == null) {
            Log.Debug("rewardInfo为空");
            return;
        }
        txtItemName.text = rewardInfo.goods_name;
        txtItemDes.text = rewardInfo.desc1;
        txtItemPrice.text = rewardInfo.sell_price.ToString();
		// The part overlay is hidden first so a reused panel does not show the last item's part.
		imgPart.gameObject.SetActive(false);
		if (!string.IsNullOrEmpty (rewardInfo.part)) {
			UIUtil.SetChipSprite(pngItemIcon, pngItemGrade, rewardInfo.icon, rewardInfo.quality);
			if (imgPart != null) {
				imgPart.gameObject.SetActive(true);
				imgPart.spriteName = rewardInfo.part;
			}
		} else {
			// Non-chip items keep their current grade sprite and only take the quality colour.
			pngItemIcon.spriteName = rewardInfo.icon;
			pngItemGrade.color = ItemManager.instance.GetGradeColor(rewardInfo.quality);
		}
    }
}
