/*
 * Layout_Panel subclass holding item tip widgets: name, count, properties, description and price
 * labels, background, icon and part sprites, a scroll view with an offset and tween object, and
 * close, sell and use-or-details buttons.
 */
using UnityEngine;
using Logic;

public class Layout_GoodsTipsPanel : Layout_Panel
{

    public UILabel nameLabel;
    public UILabel numLabel;
    public UISprite itemBgSprite;
    public UISprite iconSprite;
    public UISprite partSprite;
    public UILabel propertiesLabel;
    public UISprite propertiesSprite;
    public UILabel labelDescription;

    public UILabel priceLabel;
    public UIScrollView scrollView;

    public int offset;
    public GameObject goTweenPosition;

    public UIButton btnClose;
    public UIButton btnSell;

    public UIButton useOrDetailsBtn;
    public UILabel useOrDetailsBtnLabel;

    public UISprite bgSprite;
}
