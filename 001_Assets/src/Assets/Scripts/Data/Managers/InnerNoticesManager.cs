using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The game's own notices (17003), asked for when the server opens them (PlayerManager.updateModuleArray[1]).
public class InnerNoticesManager : IManager
{
    public const string UPDATE_NOTICES = "UPDATE_NOTICES";

    private static InnerNoticesManager _instance = new InnerNoticesManager();
    public static InnerNoticesManager instance { get { return _instance; } }

    public List<AnouncementDown> updateNotices = new List<AnouncementDown>();

    public void Init()
    {
        ProtocolManager.RemoveListener<PtAction<AnouncementDown[]>>(17003, _OnNotices);
        ProtocolManager.AddListener<PtAction<AnouncementDown[]>>(17003, _OnNotices);
        ProtocolManager.instance.SendMessage(17003, null);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<AnouncementDown[]>>(17003, _OnNotices);
        updateNotices.Clear();
    }

    private void _OnNotices(int errCode, AnouncementDown[] down)
    {
        if (errCode == 0 && down != null)
        {
            updateNotices = new List<AnouncementDown>(down);
            EventManager.Dispatch(this, UPDATE_NOTICES);
        }
    }
}
