/*
 * Layout_Panel subclass holding two AsynPhalanx lists, two close buttons, a scroll view, four
 * filter buttons (all, front, middle, back) each paired with a sprite, separator widgets, and
 * offset, hover-color and outline settings.
 */
using UnityEngine;
using Logic;

public class Layout_HeroPanel : Layout_Panel
{
    public AsynPhalanx getPhalanx;
    public AsynPhalanx getUnPhalanx;
	public UIButton btnClose;
    public UIButton btnWebClose;
	public UIScrollView uiScrollView;
	
	public UIButton btnAll;
	public UIButton btnFront;
	public UIButton btnMiddle;
	public UIButton btnBack;
	
	public UISprite imgAll;
	public UISprite imgFront;
	public UISprite imgMiddle;
	public UISprite imgBack;
	public UISprite imgSeparate;
	public GameObject objSeparate;

	public int offset;

	public Color hoverColor;

	public string outlineSprite;
	public int outlineOffsetWidth;
}
