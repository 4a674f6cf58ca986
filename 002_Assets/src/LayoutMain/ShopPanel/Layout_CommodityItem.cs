/*
 * Holds one shop entry's background and stone sprites, name, intro, price and count labels, icons
 * for the item, mark and currency, a SellOf sprite and a tip button object.
 */
using UnityEngine;

public class Layout_CommodityItem : MonoBehaviour {
	public UISprite bgIcon;
	public UISprite stoneIcon;
	
	public UILabel commodityName;					//物品名称
	public UISprite commodityIcon;					//物品图标
	
	public UISprite markIcon;						//热卖、CV、新卖 图标
	public UILabel commodityIntro;					//物品介绍
	public UILabel price;							//物品价格
	public UISprite SellOf;
	public UISprite Icon;							//物品图标
	public UISprite currencyIcon;					//购买物品消费的货币种类
	public UILabel goodsNum;						//物品数量
	public GameObject TipShowBtn;
}
