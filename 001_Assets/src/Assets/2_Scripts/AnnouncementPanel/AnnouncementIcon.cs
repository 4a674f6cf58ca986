/*
 * One clickable announcement icon: UpdateItem stores the announcement and sets the icon sprite
 * from its pic_id. A click on the first child sends "ACTION_CLICK" with the stored announcement as
 * the body.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Basic.TPL;
using Basic.Managers;
using Basic.Localization;
using Basic;
public class AnnouncementIcon : MonoBehaviour
{
	private Layout_AnnouncementIcon _mLayout;
	private AnnouncementTplItem _entity;
	private Layout_AnnouncementIcon _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_AnnouncementIcon>();
			}
			return _mLayout;
		}
	}
	public UISprite icon
	{
		get { return _layout.icon; }
	}
	void Awake()
	{
		// The listener sits on child 0, not on this object, so the prefab must have at least one
		// child.
		Pool.GetComponent<UIEventListener>(gameObject.transform.GetChild(0)).onClick += _OnClickBtnRead;
	}
	private void _OnClickBtnRead(GameObject go)
	{
		Log.Debug("点击");
		// The body is null if UpdateItem has not been called yet.
		Facade.Instance.SendNotification("ACTION_CLICK",_entity);
	}
	public void UpdateItem(AnnouncementTplItem at)
	{
		_entity = at;
		icon.spriteName = _entity.pic_id;
	}
	void OnDestroy()
	{
		_entity = null;

		Pool.GetComponent<UIEventListener>(gameObject.transform.GetChild(0)).onClick -= _OnClickBtnRead;
	}
}
