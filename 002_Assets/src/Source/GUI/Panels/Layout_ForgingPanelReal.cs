/*
 * Layout_Panel subclass holding forging widgets: a lackColor string, forging and close buttons,
 * name and cost labels, line objects, material spacing, the current item's sprite and slot, a
 * forgingChain PhalanxBox, drop and forging sections, and dungeon and material Phalanx lists.
 */
using UnityEngine;

public class Layout_ForgingPanelReal : Layout_Panel
{
    public string lackColor;

    public UISprite backgroundSprite;

    public UIButton forgingBtn;
    public UILabel forgingBtnLabel;

    public UILabel forgingEquipmentName;
    public UILabel costLabel;

    public UIButton closeBtn;

    public GameObject[] lines;

    public int materialsSpace;

    public UISprite nowForgingItemSprite;

    public PhalanxBox forgingChain;

    public GameObject goDropSection;

    public GameObject goForgingSection;

    public Phalanx dungepnPhalanx;
    public UIScrollView dungeonScrollView;

    public UILabel show;

    public Layout_EquipmentItemSlot nowForgingItemSlot;

    public Phalanx materialItemsPhalanx;

    //材料拖动时动画效果持续的时间
    public float animationDuration;
}
