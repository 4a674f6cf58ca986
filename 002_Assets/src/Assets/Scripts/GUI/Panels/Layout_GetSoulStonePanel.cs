/*
 * Layout_Panel subclass holding a Phalanx, two close buttons (btnClose and close), hero name and
 * stone count labels, hero and grade sprites, and a show label.
 */
using Logic;
using UnityEngine;

public class Layout_GetSoulStonePanel : Layout_Panel
{
    public Phalanx phalanx;
    public UIButton btnClose;
    public UILabel txtHeroName;
    public UILabel txtSoulStoneNum;
    public UISprite pngHero;
    public UISprite pngGrade;
    public UILabel show;
    public UIButton close;
}
