/*
 * Layout_Panel subclass holding sale widgets: name, count, price and total labels, confirm and
 * cancel buttons, three sprites, a sell-count label with add, subtract and max buttons, and two
 * timing values.
 */
using UnityEngine;

public class Layout_SellGoodsPanel : Layout_Panel
{
    public UILabel goodsName;
    public UILabel goodsNum;
    public UILabel sellPrice;
    public UILabel totalPrice;
    public UIButton btnConfirm;
    public UIButton btnCancel;
    public UISprite icon;
    public UISprite border;
    public UISprite partSprite;
    public UILabel sellNumLabel;
    public UIButton addNumBtn;
    public UIButton subNumBtn;
    public UIButton maxNumBtn;
    //一个判断长按的间隔
    public float longPressDelay;
    //长按的频率
    public float frequency;
}
