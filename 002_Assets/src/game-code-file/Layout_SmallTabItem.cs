using UnityEngine;

public class Layout_SmallTabItem : MonoBehaviour {
	
	/// <summary>
	/// 架构层：表现层-布局
	/// 我是一个菜单小条目，用来填充一个菜单大条目
	/// 菜单大条目可以包含菜单小条目控件
	/// 菜单小条目内只有图片，没有其他控件
	/// </summary>
	public UISprite m_SpIcon;
}
