/*
 * Exposes the single label that carries a shop message.
 */
using UnityEngine;

public class Layout_ShopNotice : Layout_Panel
{
	public UILabel m_LabNotice;	//消息内容
}
