/*
 * Exposes a reminder label and the reward PhalanxBox with start position and spacing vectors.
 */
using UnityEngine;

public class Layout_GetSignInRewardPanel : Layout_Panel
{
	//起始位置
	public Vector2 m_vec2InitPosition;
	
	//间隔
	public Vector2 m_vec2Spacing;

	public UILabel m_labReminder;
							
	//已领、未领的奖励物品容器
	public PhalanxBox m_phalanxBox;
}
