/*
 * Holds one reward's sprite, info labels, grade sprite and part image.
 */
using UnityEngine;

public class Layout_DownRewardItem : MonoBehaviour {
	//奖励的图片
	public UISprite m_spGoodsItem;
	//奖励的名字
	public UILabel m_labGoodsInfor;
	//vip信息
	public UILabel m_labInfor;

	public UISprite pngGrade;

	public UISprite imgPart;
}
