/*
 * Layout_Panel subclass holding a Phalanx, a close button, goods name, count and show labels, and
 * icon, border and stone sprites.
 */
using UnityEngine;

public class Layout_GoodsFromPanel : Layout_Panel
{
    public Phalanx phalanx;
    public UIButton btnClose;
    public UILabel goodsNameLabel;
    public UILabel goodsNumLabel;
    public UILabel show;
    public UISprite goodsIconSprite;
    public UISprite goodsBorderSprite;
    public UISprite stoneIcon;
}
