/*
 * Layout_Panel subclass holding an enter button, hero name label, background texture and an
 * animationParent transform.
 */
using Logic;
using UnityEngine;

public class Layout_NewHeroAnimationPanel : Layout_Panel
{
    public UIButton btnEnter;
    public UILabel txtHeroName;
    public UITexture imgBg;
    public Transform animationParent;
}
