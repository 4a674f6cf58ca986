using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

// The in-game notices (pictures) that the server gives (17004) when the module is switched on; the notices panel is prepared from them.
public class InnerNoticesManager : IManager
{
    private static InnerNoticesManager _instance = new InnerNoticesManager();
    public static InnerNoticesManager instance
    {
        get { return _instance; }
    }

    private List<AnouncementDown> _updateNotices = new List<AnouncementDown>();

    public List<AnouncementDown> updateNotices
    {
        get { return _updateNotices; }
    }

    // 模块开启时调用: 拉取公告
    public void Init()
    {
        ProtocolManager.RemoveListener<PtAction<AnouncementDown[]>>(PackageType.INNER_NOTICES, _OnAnnouncement);
        ProtocolManager.AddListener<PtAction<AnouncementDown[]>>(PackageType.INNER_NOTICES, _OnAnnouncement);
        ProtocolManager.Send(PackageType.INNER_NOTICES, null);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<AnouncementDown[]>>(PackageType.INNER_NOTICES, _OnAnnouncement);
        _updateNotices.Clear();
    }

    private void _OnAnnouncement(int errCode, AnouncementDown[] down = null)
    {
        if (errCode != 0 || down == null || down.Length == 0)
        {
            return;
        }
        _updateNotices = new List<AnouncementDown>(down);
        Facade.Instance.SendNotification(NoticesNotes.PRE_NOTICES);
    }
}
