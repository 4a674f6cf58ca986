/*
 * Popup that shows the name, description, icon, grade and sell price of one goods entry, and
 * closes when its mask is clicked. _Init and _Dispose add and remove that mask handler.
 */
using UnityEngine;

public class NewActivityRewardsItemInfoPanel : Panel {

    private Layout_NewActivityRewardsItemInfoPanel _mLayout;

    /// <summary>
    /// Fetches the layout component on first access and then caches it.
    /// </summary>
    private Layout_NewActivityRewardsItemInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewActivityRewardsItemInfoPanel>();
            }
            return _mLayout;
        }
    }

    public GameObject priceGo
    {
        get { return _layout.priceGo; }
    }

    public UILabel priceLabel
    {
        get { return _layout.priceLabel; }
    }

    public UILabel txtItemName
    {
        get { return _layout.txtItemName; }
    }

    public UISprite pngItemIcon
    {
        get { return _layout.pngItemIcon; }
    }

    public UISprite pngItemGrade
    {
        get { return _layout.pngItemGrade; }
    }

    public UILabel txtItemDes
    {
        get { return _layout.txtItemDes; }
    }

    public UISprite imgPart
    {
        get { return _layout.imgPart; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }
    protected override void _Dispose()
    {
        // Mask is checked here before the handler is removed during disposal.
        if (Mask != null)
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }

    void _OnMaskClick(GameObject go)
    {
        ToClosePanel();
    }

    /// <summary>
    /// 刷新数据只能在1.Awake之后，2.SetActive true以后
    /// </summary>
    public void UpdateContent(GoodsEntity rewardInfo)
    {
        // A null entry leaves every field as it was and only writes a debug log.
        if (rewardInfo == null)
        {
            Log.Debug("rewardInfo为空");
            return;
        }
        txtItemName.text = rewardInfo.goods_name;
        txtItemDes.text = rewardInfo.desc1;

        // The part marker is hidden first, so it only shows for goods that have a part.
        imgPart.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(rewardInfo.part))
        {
            // For goods with a part, SetChipSprite sets both the icon and the grade sprite;
            // otherwise the icon name is set and the grade sprite is tinted by quality.
            UIUtil.SetChipSprite(pngItemIcon, pngItemGrade, rewardInfo.icon, rewardInfo.quality);

            if (imgPart != null)
            {
                imgPart.gameObject.SetActive(true);
                imgPart.spriteName = rewardInfo.part;
            }
        }
        else
        {
            pngItemIcon.spriteName = rewardInfo.icon;
            //图标的颜色
            pngItemGrade.color = ItemManager.instance.GetGradeColor(rewardInfo.quality);
        }

        // The price row is shown only for a positive sell price, but the label text is written in
        // either case.
        priceGo.SetActive(rewardInfo.sell_price > 0);
        priceLabel.text = rewardInfo.sell_price.ToString();
    }
}
