using System.Collections.Generic;
using Basic.Managers;

// The announcements shown on entering the game: the open rows of the table client_data_announcement.
public class AnnouncementManager : IManager
{
    private static AnnouncementManager _instance = new AnnouncementManager();
    public static AnnouncementManager instance { get { return _instance; } }

    public List<AnnouncementTplItem> annouTpl = new List<AnnouncementTplItem>();

    public void Init()
    {
        annouTpl = new List<AnnouncementTplItem>(Resourcer.GetTPL<AnnouncementTplItem>("client_data_announcement")).FindAll(it => it.isOpen == 1);
    }

    public void Clear()
    {
        annouTpl.Clear();
    }
}
