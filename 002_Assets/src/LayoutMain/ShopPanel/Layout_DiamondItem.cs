using UnityEngine;

/// <summary>
/// m_btnBuy is a GameObject rather than a UIButton.
/// </summary>
public class Layout_DiamondItem : MonoBehaviour
{
	/// <summary>
	/// 名字和单价
	/// </summary>
	public UILabel m_labDiamondName;
	
	/// <summary>
	/// 钻石的图标
	/// </summary>
	public UISprite m_spDiamondIcon;
	
	/// <summary>
	/// 钻石的单价
	/// </summary>
	public UILabel m_labPrice;						//人民币
	
	/// <summary>
	/// 钻石的意义
	/// </summary>
	public UILabel m_labIntro;
	
	/// <summary>
	/// 购买钻石的按钮
	/// </summary>
	public GameObject m_btnBuy;
}
