/*
 * Holds forward and backward buttons with their labels, plus title and information labels, for
 * stepping through VIP levels.
 */
using UnityEngine;

public class Layout_VIPInformationControl : MonoBehaviour
{
	public UIButton m_btnForward;					//介绍下一级按钮

	public UIButton m_btnBackward;					//介绍上一级按钮
	
	public UILabel m_labInformation;				//信息具体内容
	
	public UILabel m_labTitle;						//等级名称
	
	public UILabel m_labForward;					//下一等级是什么
	
	public UILabel m_labBackward;					//上一等级是什么
}
