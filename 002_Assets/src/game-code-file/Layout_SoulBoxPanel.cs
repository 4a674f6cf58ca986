/*
 * Exposes the item PhalanxBox, again and enter buttons, the button group, and layout values for
 * start position, spacing, offset and rotation reset time.
 */
using UnityEngine;

public class Layout_SoulBoxPanel : Layout_Panel {
					  
	public PhalanxBox phalanxBox;									//背包里物品列表
	
	public UIButton btnAgain;										//再得灵魂按钮

	public UIButton btnEnter;										//确定按钮

	public GameObject m_objAllButton;
	
	public Vector2 vec2InitPosition;								//物品初始化位置
	
	public Vector2 vec2Spacing;										//物品间的间距

	public float fOffset;											//物品偏移量

	public float fRotationTime;										//恢复转角时间
	
}
