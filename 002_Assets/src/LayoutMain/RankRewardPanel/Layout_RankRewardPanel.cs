/*
 * Exposes only two labels, num and diamond, for other code to fill.
 */
using UnityEngine;

public class Layout_RankRewardPanel : Layout_Panel {
	//钻石
	public UILabel num;
	//日期
	public UILabel diamond;
}
