/*
 * Main announcement list panel. setData keeps only the announcements whose time window includes
 * the current local time, sorts them by pic_position, and fills one AnnouncementIcon per page
 * item. Opening the panel pushes a town UI state, and the close button pops it after it sends the
 * hide notification.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;
using Basic.Localization;
using Basic.TPL;
using Basic.Net.Protocol;

/// <summary>
/// 公告模块主界面
/// </summary>

public class AnnouncementPanel : Panel
{
    private Layout_AnnouncementPanel _mLayout;

    private Layout_AnnouncementPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_AnnouncementPanel>();
            return _mLayout;
        }
    }

    public Phalanx page
    {
        get { return _layout.page; }
    }

    public UIButton close
    {
        get { return _layout.close; }
    }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(close).onClick += OnClickClose;

        // This push is matched by the pop in OnClickClose.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

    }

    private void OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_ANNOUNCEMENT_PANEL");
        Audio.PlayClickClose();

        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(close).onClick -= OnClickClose;
    }

    public void setData()
    {
        // num counts only the announcements that are in date, while the first Reset argument is
        // the full list count.
        int num = _JudgeCount(AnnouncementManager.instance.annouTpl);
        page.Reset(AnnouncementManager.instance.annouTpl.Count, 1,num);
        List<AnnouncementTplItem> list = _SortValue(AnnouncementManager.instance.annouTpl);
        // list holds only in-date entries, so page.items must not outnumber them or list[i] goes
        // out of range.
        for (int i = 0; i < page.items.Count; i++)
        {
            Pool.GetComponent<AnnouncementIcon>(page.items[i]).UpdateItem(list [i]);
        }
    }

    /// <summary>
    /// 判断公告时间是否过期
    /// </summary>
    private bool _JudgeTime(string beginTime, string endTime)
    {   
        // The strings are parsed by Convert.ToDateTime using the current culture; a string it
        // cannot parse throws.
        System.DateTime begin_time = System.Convert.ToDateTime(beginTime);
        System.DateTime end_time = System.Convert.ToDateTime(endTime);
        //获取系统时间
        System.DateTime todayTime = System.DateTime.Now;
    
        // Both ends are exclusive: an announcement is hidden at the exact begin or end instant.
        if (todayTime > begin_time && todayTime < end_time)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 统计公告数量
    /// </summary>
    private int _JudgeCount(List<AnnouncementTplItem> annouList)
    {
        int num = 0;
        for (int i = 0; i < annouList.Count; i++)
        {
            if (_JudgeTime(annouList[i].begintime, annouList[i].endtime))
            {
                num++;
            }
            
        }
        return num;
    }

    /// <summary>
    /// 排序
    /// </summary>
    private List<AnnouncementTplItem> _SortValue(List<AnnouncementTplItem> annouList)
    {
        List<AnnouncementTplItem> newanLis = new List<AnnouncementTplItem>();
        for (int i = 0; i < annouList.Count; i++)
        {
            if (_JudgeTime(annouList[i].begintime, annouList[i].endtime))
            {
                newanLis.Add(annouList[i]);
            }

        }
        // Ascending by pic_position; for example, positions 3, 1, 2 become 1, 2, 3. List.Sort is
        // unstable, so entries with equal positions may come out in any order.
        newanLis.Sort((AnnouncementTplItem a, AnnouncementTplItem b) =>
        {
            if (a.pic_position > b.pic_position)
                return 1;
            else if (a.pic_position == b.pic_position)
                return 0;
            else
                return -1;
        });

        return newanLis;
    }
}
