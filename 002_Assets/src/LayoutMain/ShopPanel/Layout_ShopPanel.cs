using UnityEngine;


/// <summary>
/// btnClose and btnWebClose are separate references, one for the shop panel and one for its web
/// panel.
/// </summary>
public class Layout_ShopPanel : Layout_Panel
{
	public UIButton btnClose;						//商城面板的关闭按钮

	public UIButton btnWebClose;						//商城web面板的关闭按钮

	public UIButton RefreshBtn;               //商城面板的刷新按钮

	public PhalanxBox m_PhalanxBox;				//商品列表
	
	public UILabel m_lapShopName;					//商店名称
	
	public UISprite m_spBoss;						//boss图片
	
	public UISprite m_spCurrencyType;			//当前货币的类型
	
	public UILabel m_labCurrencyNum;				//当前货币的数量
	
	public UISprite m_spCurrencyBg;				//当前货币背景
	
	public UILabel m_labUpdateTime;				//商店物品重新随机请求时间
	
	public GameObject m_objSpeak;					//boss说话物体
	
	public UIScrollView m_ScrollView;				//商城滚动条
}
