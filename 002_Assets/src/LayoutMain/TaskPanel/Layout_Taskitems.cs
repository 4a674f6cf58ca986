using UnityEngine;

/// <summary>
/// Coin, exp and diamond are GameObjects, each paired with a count label: labelCoinNum, labelExpNum
/// and labelDiamondNum.
/// </summary>
public class Layout_Taskitems : MonoBehaviour {
	/// <summary>
	/// 倒计时
	/// </summary>
	public UILabel timerLabel;
	//背景
	public UISprite bg;
	//任务名
	public UILabel achName;
	//内容
	public UILabel content;
	//当前进度
	public UILabel surplusSum;
	//任务状态
	public UILabel state;
	
	//可获得
	public UISprite get;	
	//物品图标
	public UISprite goods;	
	//物品背景
	public UISprite bggood;
	public UISprite ston;
	public UISprite imgItem; 
	//金币图标
	public GameObject coin;	
	//经验图标
	public GameObject exp;		
	//钻石图标
	public GameObject diamond;
		//物品列表
	
	public GameObject list;
	
	//金币数量
	public UILabel labelCoinNum; 
	//钻石数量
	public UILabel labelDiamondNum;
	//物品数量
	public UILabel labelAwardNum; 
	//经验数量
	public UILabel labelExpNum;
	//未完成文字
	public UILabel labelReadBtn;
	public UILabel btn;
	
	public UIButton btnRead;
}
