/*
 * Right town bar layout: five buttons, position tweens for the background and four of the
 * sections, a mask offset, a restriction flag and show objects.
 */
using UnityEngine;

public class Layout_TownRightBar : Layout_Panel
{
	/// <summary>
	/// btnUp is the only button here without a matching TweenPosition.
	/// </summary>
	public UIButton btnUp;
	public UIButton btnHero;
	public UIButton btnBackPack;
	public UIButton btnActivity;
	public UIButton btnTask;

	public TweenPosition tweenBg;
	public TweenPosition tweenHero;
	public TweenPosition tweenBackPackage;
	public TweenPosition tweenTask;
	public TweenPosition tweenActivity;

	public Vector2 maskOffset;
	
	/// <summary>
	/// False by default.
	/// </summary>
	public bool shieldSomeFunction;

    public GameObject goShowMain;
    public GameObject goShowActivity;
    public GameObject goShowHero;
    public GameObject goShowTask;
}
