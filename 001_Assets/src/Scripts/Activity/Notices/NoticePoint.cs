/*
 * One indicator dot under the notice carousel. A click sends UPDATE_NOTICES with the dot's index
 * so the mediator can scroll the panel to it. onSelect and noSelect tween the dot to 1.5x or
 * normal scale.
 */
using UnityEngine;
using PureMVC.Patterns;

public class NoticePoint : MonoBehaviour
{

    private Layout_NoticePoint _mLayout;

    private Layout_NoticePoint _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_NoticePoint>();
            return _mLayout;
        }
    }


    public GameObject img
    {
        get { return _layout.img; }
    }

    private int _index;
    private NetProtocol.AnouncementDown innerNoticesDown;

    void Awake()
    {
        // Subscribed in Awake so the dot responds as soon as it exists.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
    }

    void _OnClick(GameObject go)
    {
        // The body is the boxed int that the mediator casts back to an index.
        Facade.Instance.SendNotification(NoticesNotes.UPDATE_NOTICES, _index);
    }


    /// <summary>
    /// 设置下面的小点点
    /// </summary>
    public void SetNoticesItem(NetProtocol.AnouncementDown innerNoticesDown,int i)
    {
        this.innerNoticesDown = innerNoticesDown;
        _index = i;
    }

    //选中
    public void onSelect()
    {
        iTweenExtensions.ScaleTo(this.gameObject, new Vector2(1.5f, 1.5f), 0.5f, 0f);
    }

    //不选中
    public void noSelect()
    {
        iTweenExtensions.ScaleTo(this.gameObject, new Vector2(1f, 1f), 0.5f, 0f);
    }

     
}
