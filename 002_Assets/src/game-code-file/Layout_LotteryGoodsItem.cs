/*
 * Holds one drawn item's sprites and labels, a scale-times count, its rotation and scale helper
 * components, and an effect object.
 */
using UnityEngine;

public class Layout_LotteryGoodsItem : MonoBehaviour
{
	public UISprite bgIcon;
	
	public UISprite stoneIcon;

	public UISprite m_LotteryGoodsIcon;

	public UILabel m_labName;

	public UILabel sum;
	
	public UILabel m_labHeroToStone;	//每个重复英雄换碎片数量

	public int iScaleTimes;

	public Layout_LotteryRotation m_LotteryRotationScript;

	public Layout_LotteryScale m_LotteryScaleScript;

	public GameObject m_objLotteryEffect;
	
}
