using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The system notices cried on the horn (32001): the last one, and the horn texts of the table data_notice.
public class HornManager : IManager
{
    private static HornManager _instance = new HornManager();
    public static HornManager instance { get { return _instance; } }

    public System_noticeDown horn;

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<System_noticeDown>>(PackageType.SYSTEM_NOTICE, _OnSystemNotice);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<System_noticeDown>>(PackageType.SYSTEM_NOTICE, _OnSystemNotice);
        horn = null;
    }

    public HornList GetHorn(int id)
    {
        return Array.Find(TPLManager.instance.horntplItems, it => it.id == id);
    }

    private void _OnSystemNotice(int errCode, System_noticeDown down)
    {
        if (errCode == 0 && down != null)
        {
            horn = down;
            EventManager.Dispatch(this, HornNotes.SYSTEM_NOTICE);
            PureMVC.Patterns.Facade.Instance.SendNotification(HornNotes.SYSTEM_NOTICE);    // the horn cries the newest
        }
    }
}
