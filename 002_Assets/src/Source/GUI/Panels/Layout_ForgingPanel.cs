/*
 * Layout_Panel subclass holding equipment name, properties, description and required-level labels,
 * icon and background sprites, two label offsets, a star Phalanx, and a forging button with its
 * label.
 */
using UnityEngine;

public class Layout_ForgingPanel : Layout_Panel
{
    public UILabel equipmentNameLable;
    public UILabel equipmentPropertiesLable;
    public UILabel equipmentDescLable;
    public UILabel equipmentNeedLevelLable;
    public UISprite equipmentSprite;

    public UISprite icon;
    public UISprite propBackground;

    public int descLabelOffset;
    public int propLabelOffset;

    public Phalanx stars;

    public UISprite backgroundSprite;

    public UIButton forgingBtn;
    public UILabel forgingBtnLabel;
}
