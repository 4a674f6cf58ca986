/*
 * Holds one lottery option: goods and money icons, red dot, name, cost, intro and time labels,
 * buy, details and back buttons, upper and lower halves, and weekly and daily hero portraits.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_LotteryItem : MonoBehaviour
{
	public UISprite m_spGoodsIcon;
	
	public UISprite m_spMoneyIcon;			//所需消耗Money图标
	
	public UISprite m_spRedDot;	
	
	public UILabel m_labName;				//物品名

	public UILabel m_labMoneyNum;			//数量

	public UILabel m_labIntro;				//简介

	public UIButton m_BuyBtn;				//购买按钮

	public UILabel m_labTime;				//物品购买时间
	
	/// <summary>
	/// The defaults rotateSpeed 1, type LotteryWeekly and duration 0.45 apply on first add only;
	/// serialized values override them.
	/// </summary>
	public int rotateSpeed = 1;
	
	public LotteryType type = LotteryType.LotteryWeekly;
	
	public Vector3 upperPosition;
	
	public GameObject content;
	
	public float duration = 0.45f;
	
	[SerializeField]
	public UIButton btnDetails;
	
	[SerializeField]
	public UIButton btnBack;
	
	[SerializeField]
	public UILabel labelCostLower;

	[SerializeField]
	public GameObject goUpper;

	[SerializeField]
	public GameObject goLower;
	
	[SerializeField]
	public Layout_LotteryHero weeklyHero;
	
	[SerializeField]
	public List<Layout_LotteryHero> dailyHeros;
}
