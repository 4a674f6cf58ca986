/*
 * Exposes close buttons, a background, center-on-child snapping and the list of lottery items with
 * spacing, offset scale and offset vector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_LotteryPanel : Layout_Panel {

	public UIButton btnClose;

	public UIButton btnWebClose;

	public GameObject m_objBg;
	
	public UICenterOnChild m_UICenterOnChild;

	public List<Layout_LotteryItem> m_LotteryItemList;

	public float m_fItemSpacing;
	
	public float m_fOffsetScale;
	
	public Vector3 m_vec3Offset;
}
