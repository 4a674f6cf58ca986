/*
 * Shows one reward entry as an icon and a count. The layout component is looked up on first access
 * and cached, and UpdateItem writes both fields.
 */
using UnityEngine;
using PureMVC.Patterns;
/// <summary>
/// 任务奖励
/// </summary>
public class AlertItem : MonoBehaviour {
	private Layout_AlertItem _mLayout;
	private Layout_AlertItem _layout {
		get{
			if(_mLayout==null)
			{
				_mLayout=GetComponent<Layout_AlertItem>();
			}
			return _mLayout;
		}
	}

	public UISprite icon {
		get{ return _layout.icon;}
	}

	public UILabel text {
		get{ return _layout.text;}
	}
	void Awake() {
	}

	public void UpdateItem(string iconItem, int sum) {
		icon.spriteName = iconItem;
		// A sum of 5 shows "x5".
		text.text = "x" + sum.ToString();
	}

	public TaskProxy proxy {
		get {
			return (Facade.Instance.RetrieveProxy(TaskProxy.NAME)) as TaskProxy;
		}
	}

	void OnDestroy() {

	}
}
