/*
 * A panel that lays out the activity chapters in an AsynPhalanx and centers one of them with
 * UICenterOnChild. The left and right buttons step that centered item. _centerIndex is held
 * between 1 and _activityLastIndex - 1, so the first and last items are never left centered. _Init
 * pushes a town UI state, wires the buttons, the move-finished callback and BookManager's
 * BOOK_ACTIVITY_UPDATE event, then builds the items. _Dispose undoes each of these and pops the
 * same state. Each activity update rebuilds the strip.
 */
using Basic.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;


public class ActivityBattlePanel : Panel
{
    //初始化在中间
    private int _centerIndex = 1;
    private Layout_ActivityBattlePanel _mLayout;
    private Layout_ActivityBattlePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ActivityBattlePanel>();
            }
            return _mLayout;
        }
    }

    public AsynPhalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }
    public UIButton btnRight
    {
        get
        {
            return _layout.btnRight;
        }
    }

    public UIButton btnLeft
    {
        get
        {
            return _layout.btnLeft;
        }
    }
    public UICenterOnChild uiCenterOnChild
    {
        get { return _layout.uiCenterOnChild; }
    }
    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }
    public UIButton btnWebClose
    {
        get { return _layout.btnWebClose; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickMask;
        Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickBtnRight;
        // The state pushed here is popped in _Dispose with the same value, so the two must stay
        // paired.
        Facade.Instance.SendNotification(NotificationName.PUSH_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);

        //1位第二个
        _centerIndex = 1;
        // The panel starts centered on index 1, the lowest allowed position, so there is nothing
        // to its left.
        btnLeft.gameObject.SetActive(false);
        uiCenterOnChild.onMoveFinished += onMoveFinished;

        EventManager.AddListener(BookManager.instance, BookManager.BOOK_ACTIVITY_UPDATE, _UpdateActivityBattlePanel);
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);
        UpdateActivityBattlePanel();
    }

    private void _UpdateActivityBattlePanel(params object[] args)
    {
        UpdateActivityBattlePanel();
    }

    /// <summary>
    /// This runs after a drag settles. It finds the centered item and pulls it back into range. For
    /// example, with 5 activities _activityLastIndex is 4, so the allowed range is 1 to 3. A result
    /// of 0 or -1 (not found) is moved to 1, and 4 is moved to 3.
    /// </summary>
    private void onMoveFinished()
    {
        _centerIndex = phalanx.items.FindIndex((item) => item == uiCenterOnChild.centeredObject);
        if (_centerIndex < 1)
        {
            _centerIndex = 1;
            uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
        }
        if (_centerIndex > _activityLastIndex - 1)
        {
            _centerIndex = _activityLastIndex - 1;
            uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
        }

        // Arrows are shown from the clamped index: only right at the low end, only left at the
        // high end, and both in between.
        if (_centerIndex == 1)
        {
            btnLeft.gameObject.SetActive(false);
            btnRight.gameObject.SetActive(true);
        }
        else if (_centerIndex == _activityLastIndex - 1)
        {
            btnLeft.gameObject.SetActive(true);
            btnRight.gameObject.SetActive(false);
        }
        else if (_centerIndex < _activityLastIndex - 1 && _centerIndex > 1)
        {
            btnLeft.gameObject.SetActive(true);
            btnRight.gameObject.SetActive(true);
        }
    }

    protected override void _Dispose()
    {
        Facade.Instance.SendNotification(NotificationName.POP_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);
        bookChapters = null;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickMask;
        Pool.GetComponent<UIEventListener>(btnLeft).onClick -= _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(btnRight).onClick -= _OnClickBtnRight;
        uiCenterOnChild.onMoveFinished -= onMoveFinished;
        EventManager.RemoveListener(BookManager.instance, BookManager.BOOK_ACTIVITY_UPDATE, _UpdateActivityBattlePanel);
    }

    /// <summary>
    /// The step starts from the item that is really centered, not from the cached _centerIndex, so
    /// it stays correct after a drag.
    /// </summary>
    private void _OnClickBtnLeft(GameObject go)
    {
        _centerIndex = phalanx.items.FindIndex((item) => item == uiCenterOnChild.centeredObject);
        _centerIndex--;
        // Left is shown first and then hidden again if the step lands on 1, the lowest allowed
        // position.
        btnLeft.gameObject.SetActive(true);

        if (_centerIndex == 1)
        {
            btnLeft.gameObject.SetActive(false);
        }
        else if (_centerIndex < _activityLastIndex - 1)
        {
            btnRight.gameObject.SetActive(true);
        }

        // The index is clamped after the arrow update, so a step below 1 centers item 1 again.
        if (_centerIndex < 1)
        {
            _centerIndex = 1;
        }
        uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
    }

    private void _OnClickBtnRight(GameObject go)
    {
        // This mirrors the left step: it reads the centered item, adds one, updates the arrows,
        // then clamps to _activityLastIndex - 1.
        _centerIndex = phalanx.items.FindIndex((item) => item == uiCenterOnChild.centeredObject);
        _centerIndex++;
        btnRight.gameObject.SetActive(true);

        if (_centerIndex == _activityLastIndex - 1)
        {
            btnRight.gameObject.SetActive(false);
        }
        else if (_centerIndex > 1)
        {
            btnLeft.gameObject.SetActive(true);
        }
        if (_centerIndex > _activityLastIndex - 1)
        {
            _centerIndex = _activityLastIndex - 1;
        }
        uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
    }

    /// <summary>
    /// Closing both hides this panel and sends TASK_HIDE_TARGET_PANEL with the Activity type.
    /// </summary>
    private void _OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(NotificationName.HIDE_ACTIVITY_BATTLE_PANEL);
        Facade.Instance.SendNotification(NotificationName.TASK_HIDE_TARGET_PANEL, GotoCmd.Type.Activity);
    }


    private BookChapters bookChapters;
    private int _activityCount;
    /// <summary>
    /// This is the index of the last item, floored at 0. For example, 0 activities gives 0 and 6
    /// activities gives 5.
    /// </summary>
    private int _activityLastIndex
    {
        get
        {
            return Mathf.Max(0, _activityCount - 1);
        }
    }

    /// <summary>
    /// The activity chapter group is found by DotaType.Activity. One Data is built per chapter,
    /// each carrying its chapter, the shared group and its position. The AsynPhalanx is then built
    /// with 1 and the chapter count.
    /// </summary>
    public void UpdateActivityBattlePanel()
    {
        bookChapters = BookManager.instance.chapters.Find((c) => c.type == DotaType.Activity);
        _activityCount = bookChapters.chapters.Count;
        ActivityBattleItem.Data[] datas = new ActivityBattleItem.Data[_activityCount];

        for (int i = 0; i < _activityCount; i++)
        {
            datas[i] = new ActivityBattleItem.Data();
            datas[i].chapter = bookChapters.chapters[i];
            datas[i].chapters = bookChapters;
            datas[i].index = i;
        }

        phalanx.Build<ActivityBattleItem, ActivityBattleItem.Data>(1, _activityCount, datas);
        // The view is re-centered only when item _centerIndex exists and is not already centered,
        // so a rebuild from the update event keeps the current position.
        if (phalanx.items.Count > _centerIndex && phalanx.items[_centerIndex] != uiCenterOnChild.centeredObject)
        {
            uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
        }
    }
}
