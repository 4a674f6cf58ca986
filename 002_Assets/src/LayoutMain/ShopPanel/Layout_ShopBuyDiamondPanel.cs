using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Public lists are serialized, so m_HideGameObjectList is an empty list rather than null when
/// nothing is assigned in the prefab.
/// </summary>
public class Layout_ShopBuyDiamondPanel : Layout_Panel 
{
	public UIButton m_btnClose;					//关闭按钮
	public UIButton m_btnChange;					//收费控制按钮
	public PhalanxBox m_PhalanxBox;				//物品列表
	
	public UISlider m_VipSlider;					//Vip进度条
	
	public UISprite m_VipSliderForeground;		//Vip进度条前景
	
	public UILabel m_labChangeBtn;				//收费控制按钮的文字
	
	public UILabel m_labNowVipLevel;				//当前vip等级
	
	public UILabel m_labNextVipLevel;				//下一vip等级
	
	public UILabel m_labNeedDiamondNum;			//需要钻石数量
	
	public UILabel m_labVipExp;					//vip经验
	
	public UILabel m_labVipFull;					//vip是否满级
	
	public UIScrollView m_scrollView;				//滚动条
	public GameObject m_UIBuy;					//购买版面
	
	public GameObject m_UIInformation;			//信息版面
	
	public GameObject m_objNeedInfor;			//需要信息的物体
	
	public GameObject m_objScrollBar;				//滚动条物体
	
	public List<GameObject> m_HideGameObjectList;	//在显示信息的时候，需要隐藏的物体
}
