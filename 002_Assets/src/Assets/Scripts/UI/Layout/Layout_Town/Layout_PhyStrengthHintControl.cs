/*
 * Stamina hint layout holding the countdown and purchase count labels, a time display object and a
 * full stamina label.
 */
using UnityEngine;

public class Layout_PhyStrengthHintControl : MonoBehaviour
{
	public UILabel m_labNowTime;                // 下一体力恢复倒计时
	public UILabel m_labNextStrengthTime;       // 下一点体力倒计时
	public UILabel m_labAllStrengthTime;        // 体力满倒计时
	public UILabel m_labBuyStrengthNum;         // 可购买体力次数
	public GameObject m_ObjShowTime;            // 体力满显示下一点体力倒计时
	
	/// <summary>
	/// Has no inline note, unlike the labels above; it is the label for the full stamina state.
	/// </summary>
	public UILabel m_labFullStrength;
}
