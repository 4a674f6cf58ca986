/*
 * Requests the game's notices from the server on Init and keeps the last list received. A
 * successful reply replaces the list and tells listeners through both the event manager and the
 * PureMVC facade. Init removes the listener before adding it, so a second Init leaves one handler
 * but sends another request.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

// The game's own notices (17004), asked for when the server opens them (PlayerManager.updateModuleArray[1]).
public class InnerNoticesManager : IManager
{
    public const string UPDATE_NOTICES = "UPDATE_NOTICES";

    private static InnerNoticesManager _instance = new InnerNoticesManager();
    public static InnerNoticesManager instance { get { return _instance; } }

    public List<AnouncementDown> updateNotices = new List<AnouncementDown>();

    public void Init()
    {
        ProtocolManager.RemoveListener<PtAction<AnouncementDown[]>>(PackageType.INNER_NOTICES, _OnNotices);
        ProtocolManager.AddListener<PtAction<AnouncementDown[]>>(PackageType.INNER_NOTICES, _OnNotices);
        ProtocolManager.instance.SendMessage(PackageType.INNER_NOTICES, null);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<AnouncementDown[]>>(PackageType.INNER_NOTICES, _OnNotices);
        updateNotices.Clear();
    }

    private void _OnNotices(int errCode, AnouncementDown[] down)
    {
        if (errCode == 0 && down != null)
        {
            // Replaces the list instead of appending to it, so it always holds the latest reply. A
            // failed or null reply keeps the old list.
            updateNotices = new List<AnouncementDown>(down);
            EventManager.Dispatch(this, UPDATE_NOTICES);
            Facade.Instance.SendNotification(NoticesNotes.PRE_NOTICES);
        }
    }
}
