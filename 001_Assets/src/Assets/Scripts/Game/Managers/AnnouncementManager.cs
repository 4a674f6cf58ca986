using System;
using System.Collections.Generic;
using Basic.Managers;

// The announcements shown in the town: the rows of the announcement table that are switched on.
public class AnnouncementManager : IManager
{
    private const string _TPL_NAME = "client_data_announcement";

    private static AnnouncementManager _instance = new AnnouncementManager();
    public static AnnouncementManager instance
    {
        get { return _instance; }
    }

    private List<AnnouncementTplItem> _annouTpl = new List<AnnouncementTplItem>();

    // 要显示的公告 (isOpen 为 1)
    public List<AnnouncementTplItem> annouTpl
    {
        get { return _annouTpl; }
    }

    public void Init()
    {
        AnnouncementTplItem[] items = Resourcer.GetTPL<AnnouncementTplItem>(_TPL_NAME);
        _annouTpl = new List<AnnouncementTplItem>(Array.FindAll(items, it => it.isOpen == 1));
    }

    public void Clear()
    {
        _annouTpl.Clear();
    }
}
