/*
 * Exposes the drawn goods PhalanxBox with start position and spacing, enter and again buttons,
 * cost icon and label, a background, box target position and scale with move and scale durations,
 * and the button group.
 */
using UnityEngine;

public class Layout_LotteryGoodsPanel : Layout_Panel {
					  
	public PhalanxBox m_GoodsBox;
	
	public Vector2 m_Vec2InitPosition;
	
	public Vector2 m_Vec2Spacing;
	
	public UIButton m_btnEnter;

	public UIButton m_btnAgain;

	public UILabel Againtext;

	public UISprite m_spCostIcon;

	public UILabel m_labCostNum;

	public UISprite m_backGround;
	
	public Vector3 vec3BoxPosition;

	public Vector3 vec3BoxScale;

	public float fBoxMoveDurationTime;

	public float fBoxScaleDurationTime;

	public GameObject m_objAllButton;
	
}
