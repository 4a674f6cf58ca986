/*
 * Exposes the settings screen's buttons and their paired labels; most pairs share a suffix, such
 * as m_btnPVP with m_labPVP, and m_spSound sits beside the sound button and label.
 */
using UnityEngine;

public class Layout_SystemSetingPanel : Layout_Panel
{
	public UIButton m_btnClose;				//系统设置 界面 关闭按钮
	
	public UIButton m_btnExchange;				//CDKey兑换按钮

	public UIButton m_btnInvitation;			//分享好友的邀请玩家

	public UIButton m_btnSound;				//声音开关
	
	public UIButton m_btnStrength1;			//披风、药水增加体力的时候弹出的确认消费对话框
	
	/// <summary>
	/// Second strength option; its text label is m_labStrength2.
	/// </summary>
	public UIButton m_btnStrength2;
	
	public UIButton m_btnShop1;				//商城购买东西的时候弹出的确认消费对话框
	
	public UIButton m_btnPVP;					//PVP中兑换挑战次数的时候弹出的确认消费对话框
	
	public UIButton m_btnFullPhyStrength;		//不计付费体力值是否已满		
	
	public UIButton m_btnFullSkillPoint;		//不计技能点数是否已满
	
	public UILabel m_labStrength1;			//上面除去标题说明的文字部分
	
	public UILabel m_labStrength2;			//同上
	
	/// <summary>
	/// Text for the shop purchase confirmation option set by m_btnShop1.
	/// </summary>
	public UILabel m_labShop1;
	
	public UILabel m_labPVP;
	
	public UILabel m_labFullPhyStrength;
	
	public UILabel m_labFullSkillPoint;
	
	public UILabel m_labSound;

	public UISprite m_spSound;
}
