/*
 * Holds the info label and icon sprite for one goods entry.
 */
using UnityEngine;

public class Layout_SellRubbishGoodsItem : MonoBehaviour {
	public UILabel m_labGoodsInfor;					//物品信息
	public UISprite m_spGoodsIcon;					//物品图标
}
