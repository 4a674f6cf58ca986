/*
 * Layout_Panel subclass holding goods name and count labels, confirm and cancel buttons, two
 * sliders, an icon, and an isFromt flag with a position.
 */
using UnityEngine;

public class Layout_UseGoodsPanel : Layout_Panel
{
    public UILabel goodsName;
    public UILabel goodsNum;
    public UIButton btnConfirm;
    public UIButton btnCancel;
    public UISlider slider;
    public UISprite icon;
    public bool isFromt;
    public Vector3 isFromtPos;
    public UISlider numSlider;
}
