/*
 * Base layout of Layout_TownUI for the town screen's player display: coin, diamond, stamina, level
 * and name labels, VIP and portrait widgets, plus sign-in, Facebook binding, horn and mail
 * objects.
 */
using UnityEngine;

public class Layout_TownUIBase : Layout_Panel
{
	// [关于戴夫大叔]
	// 待机动画；眨眼动画；显示邮件倒计时
	public GameObject heroObject;

	// [触摸事件区]
	// 使用它，但不影响戴夫
	public GameObject center;

	// [顶部信息区]
	// 金钱显示；点击跳转；
	public UILabel txtPlayerCoin;

	// 钻石显示；点击跳转；
	public UILabel txtPlayerDiamond;

	// 体力显示；点击跳转；倒计时事件；
	public UILabel txtPlayerPhysicalStrength;

	// 等级显示；制造向上翻数字的动画
	public UILabel txtPlayerLevel;

	// 名字显示
	public UILabel txtPlayerName;

	// vip标志
	public GameObject goVIPParent;

	/// <summary>
	/// Sits apart from goVIPParent, so the level text and the VIP object are set separately.
	/// </summary>
	public UILabel vipLevel;
	


	// 头像显示
	public UISprite pngPlayerIcon;
	public UISprite pngPlayerIconFrame;

	// 传闻界面显示
    public GameObject horn;

	// 右边招牌签到
	public UIButton btnSignIn;
	
	public UILabel txtSignMonth;

    public UIButton btnBindFacebook;

    public GameObject showMailIn;
}
