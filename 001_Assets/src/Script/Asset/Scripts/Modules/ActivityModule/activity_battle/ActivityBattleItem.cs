/*
 * One button in the activity strip, showing one activity chapter. Setting data passes the chapter,
 * its icon and its index into UpdateActivityBattleItem. That call stores the shared chapter list
 * and the index, and tints the button white on an open day or gray otherwise. A click on an open
 * day asks ActivityProxy for the activity's level data and shows the details panel. On any other
 * day it opens ActivityNoticePanel with the first turn's description, the open days and the
 * chapter name.
 */
using Config;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;


public class ActivityBattleItem : MonoBehaviour, IAsynPhalanxItem<ActivityBattleItem.Data>
{
    public class Data
    {
        public BookChapter chapter;
        public BookChapters chapters;
        public int index;
    }


    private Layout_ActivityBattleItem _mLayout;
    private Layout_ActivityBattleItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ActivityBattleItem>();
            }
            return _mLayout;
        }
    }

    public ActivityProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy; }
    }
   
    private Data _data;
    public Data data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            // The icon name comes from BookManager.activityLevelNameDic, keyed by the chapter's
            // activity type, so every activity type needs an entry there.
            UpdateActivityBattleItem(_data.chapter.chapter.name, BookManager.instance.activityLevelNameDic[_data.chapter.chapter.activityType], 
                _data.chapters.chapters, _data.index);
        }
    }

    public UIButton btnItem
    {
        get
        {
            return _layout.btnItem;
        }
    }

    void OnEnable()
    {
        // The click handler is added on enable and removed on disable and on destroy, so an item
        // that is pooled and shown again has one handler, not several.
        Pool.GetComponent<UIEventListener>(btnItem.gameObject).onClick += _OnClickBattleItem;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnItem.gameObject).onClick -= _OnClickBattleItem;
    }

    void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(btnItem.gameObject).onClick -= _OnClickBattleItem;
        // Dropping the list means UpdateActivityBattleItem must run again before the next click,
        // because the handler reads _chapter[_index].
        _chapter = null;
    }

    private void _OnClickBattleItem(GameObject go)
    {
        Audio.PlayClickOk();
       
        // This is the same open-day test as in UpdateActivityBattleItem, written by casting each
        // Week to int and comparing it with today.
        if (_chapter[_index].chapter.openDay.Exists((item) => (int)item == BookManager.instance.today ))
        {
            proxy.SendToGetActivityLevelData((byte)_chapter[_index].chapter.activityType);
            Facade.Instance.SendNotification(NotificationName.SHOW_ACTIVITY_DETAILS_PANEL, _chapter[_index]);
        }
        else
        {
            // The notice text is taken from the first turn of the chapter, cast to ActivityTurn.
            Pool.GetUI<ActivityNoticePanel>("GUI_ActivityNoticePanel", true).UpdateActivityNoticePanel(((ActivityTurn)_chapter[_index].chapter.turns[0]).desc, 
                _chapter[_index].chapter.openDay, _chapter[_index].chapter.name);
        }
    }


    private List<BookChapter> _chapter;
    private int _index;
    /// <summary>
    /// The whole list and an index are kept instead of one chapter, so the click handler looks the
    /// chapter up again through _chapter[_index].
    /// </summary>
    public void UpdateActivityBattleItem(string name, string icon,List<BookChapter> bookChapter,int index)
    {
        _chapter = bookChapter;
        _index = index;
        UIUtil.SetButtonSpriteName(btnItem,icon);
        if (_chapter[_index].chapter.openDay.Contains((Week)BookManager.instance.today))
        {
            UIUtil.SetButtonColor(btnItem, Color.white);
        }
        else
        {
            UIUtil.SetButtonColor(btnItem, UIUtil.GrayColor);
        }
    }
}
