/*
 * Exposes close and enter buttons, the goods PhalanxBox, the money label, start position and
 * spacing vectors, and middle, background, border, upper and lower parts.
 */
using UnityEngine;

public class Layout_SellRubbishGoodsPanel : Layout_Panel {
	
	public UIButton m_btnClose;			//关闭按钮
	public UIButton m_btnEnter;			//关闭按钮
	
	public PhalanxBox m_PhalanxBox;			//背包里物品列表
	
	public UILabel m_labMoneyNum;				//出售可获得的金钱
	
	public Vector2 m_Vec2InitPosition;
	
	public Vector2 m_Vec2Spacing;
	public UISprite middleBg;
	
	public UISprite bg;
	
	public UISprite borderSprite;
	
	public GameObject upper;
	
	public GameObject lower;
}
