/*
 * Exposes OK and Cancel buttons, content, diamond and coin labels, and a reward PhalanxBox inside
 * a scroll view with center-on-child snapping.
 */
using UnityEngine;

public class Layout_CoinExchangePanel : Layout_Panel
{
	public UIButton btnCancel;
	
	public UIButton btnOK;
	
	public UILabel txtContent;
	
	public UILabel txtDiamond;
	
	public UILabel txtCoin;
	
	public UISprite imgRewardBG;
	
	public UIScrollView scrollView;
	
	public UICenterOnChild centerOnChild;

	public PhalanxBox phalanxBoxReward;
}
