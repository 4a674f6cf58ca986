/*
 * Exposes the Qte browser: selected Qte labels, rule and help buttons, rule and locked text, a
 * drag area, center-on-child snapping, the item list, item spacing and offset scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout_LostQtePanel : MonoBehaviour
{
	public UILabel _qteDesc;	//选中Qte描述内容
	public UILabel _qteName;	//选中Qte名称

	public UIButton btnRule;
	public UIButton btnHelp;

	public UILabel txtRule;
	public UILabel txtLocked;

	public GameObject objDrag;

	public UICenterOnChild m_UICenterOnChild;

	public List<Layout_LostQteItem> _qteItemList;

	public float m_fItemSpacing;
	public float m_fOffsetScale;
}
