/*
 * Exposes the sign-in list, count and month labels, a reward info button and a close button.
 */
using UnityEngine;

public class Layout_SignInPanel : Layout_Panel {
								
	public AsynPhalanx phalanx;			//签到物品列表
	public UILabel txtSignTimeCount;			//签到次数
	public UILabel txtCurrentMounth;
	public UIButton btnSignRewardInfo;	//签到奖励
	public UIButton btnClose;
}
