/*
 * Exposes a shop item tip: name, icon, border and part sprites, price and owned count, a
 * description over a background sprite, buy and close buttons, and a background spacing value.
 */
using UnityEngine;

public class Layout_ShopCommodityTip : Layout_Panel
{
	public UILabel commodityName;				//物品名称

	public UISprite commodityIcon;				//物品图标
	
	public UISprite commodityBorder;				//物品边框	
	
	public UISprite commodityPart;
	
	public UISprite moneyIcon;					//钱的图标
	
	public UILabel moneyNum;						//钱的数量
	
	/// <summary>
	/// A UITextList rather than a UILabel, so the intro is held as a list of text lines.
	/// </summary>
	public UITextList commodityIntro;			//物品Tip
	
	public UILabel OwnNum;
	
	public UISprite descBackground;				//背景图片
	
	public UIButton btnBuy;						//购买按钮
	
	public UIButton btnClose;						//关闭按钮
	
	public int AddBgSpacing;						//背景间距
}
