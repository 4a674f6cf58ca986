/*
 * Exposes close, reward and help buttons, the player's bet Phalanx, and one Phalanx and label each
 * for first, second and third rewards.
 */
using UnityEngine;

public class Layout_SuperLotteryResultPanel : Layout_Panel
{
	public UIButton btnClose;
	
	public UIButton btnGetReward;
	
	public UIButton btnHelp;
	
	public Phalanx myBetphalanx;
	
	public Phalanx firstRewardPhalanx;
	
	public Phalanx secondRewardPhalanx;
	
	public Phalanx thirdRewardPhalanx;
	
	public UILabel txtFirstReward;
	
	public UILabel txtSecondReward;
	
	public UILabel txtThirdReward;
}
