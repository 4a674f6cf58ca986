/*
 * Carousel of notice images with a row of indicator dots beneath it. updateNotices sorts the
 * manager's notice list and hands each item and dot its entry and index. Dragging the scroll view
 * or clicking a dot (through the mediator's MoveTo) selects the dot for the centered index. The
 * close button sends HIDE_NOTICES_PANEL instead of closing the panel itself.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class NoticesPanel : Panel
{
    private Layout_NoticesPanel _mLayout;

    /// <summary>
    /// Fetches the layout component on first access and then caches it.
    /// </summary>
    private Layout_NoticesPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NoticesPanel>();
            }
            return _mLayout;
        }
    }

    public void updateNotices()
    {
        List<NetProtocol.AnouncementDown> updateNotices = InnerNoticesManager.instance.updateNotices;
        // Both rows are reset with the notice count so that items[i] exists for every notice index
        // used below.
        phalanx.Reset(1, updateNotices.Count, updateNotices.Count);
        points.Reset(1, updateNotices.Count, updateNotices.Count);
        // Sorts the manager's own list in place, highest pic_position first: positions 1, 3, 2
        // become 3, 2, 1. NoticeItem later reads this same list by index.
        updateNotices.Sort((a, b) => b.pic_position.CompareTo(a.pic_position));
        for (int i = 0; i < updateNotices.Count; i++)
        {
            Pool.GetComponent<NoticeItem>(phalanx.items[i]).UpdateImg(updateNotices[i], i);//给小items追加数据
            Pool.GetComponent<NoticePoint>(points.items[i]).SetNoticesItem(updateNotices[i], i);
        }
        // The first dot starts as the selected one.
        Pool.GetComponent<NoticePoint>(points.items[0]).onSelect();
        // Shifts the dot row left by half its total spacing so it sits centered. With a 20-wide
        // dot and 3 notices, the spacing is 26 and the row moves left by 26.
        float pointWidth = points.items[0].GetComponent<UISprite>().width * 1.3f;
        float deltaX = pointWidth * (updateNotices.Count-1) /2;
        points.transform.localPosition = new Vector3(points.transform.localPosition.x - deltaX, points.transform.localPosition.y, points.transform.localPosition.z);
    }

    public Phalanx phalanx
    {
        get { return _layout.phalanx; }
    }

    public UIButton CancelBtn
    {
        get { return _layout.CancelBtn; }
    }

    public UIScrollView scrollView
    {
        get { return _layout.scrollView; }
    }

    public Phalanx points//点点列表
    {
        get { return _layout.points; }
    }

    public UICenterOnChild imgCenterOnChild
    {
        get { return _layout.imgCenterOnChild; }
    }

    public UICenterOnChild pointCenterOnChild
    {
        get { return _layout.pointCenterOnChild; }
    }


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(CancelBtn).onClick += _OnClickClosebtn;
        scrollView.ResetPosition();
        scrollView.onDragFinished += _onDragFinish;
    }

    private void _OnClickClosebtn(GameObject go)
    {
        Facade.Instance.SendNotification(NoticesNotes.HIDE_NOTICES_PANEL);
        Audio.PlayClickClose();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(CancelBtn).onClick -= _OnClickClosebtn;
    }

    /// <summary>
    /// After a drag ends, looks up which item is centered and selects the dot with that item's
    /// index.
    /// </summary>
    private void _onDragFinish()
    {
        int index = imgCenterOnChild.centeredObject.GetComponent<NoticeItem>().index;
        _ChangePoints(index);
    }
    /// <summary>
    /// Every other dot is tweened back to normal size, and the dot at index is enlarged.
    /// </summary>
    private void _ChangePoints(int index)
    {
        for (int i = 0; i < points.items.Count; i++)
        {
            if (i != index)
            {
                Pool.GetComponent<NoticePoint>(points.items[i]).noSelect();
            }
        }
        Pool.GetComponent<NoticePoint>(points.items[index]).onSelect();
    }

    /// <summary>
    /// 点击点点跳转到对应的内容
    /// </summary>
    public void MoveTo(int index)
    {
        imgCenterOnChild.CenterOn(phalanx.items[index].transform);
        _ChangePoints(index);
    }
}
