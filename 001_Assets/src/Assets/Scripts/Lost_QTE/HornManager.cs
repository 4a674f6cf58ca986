using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The system horn: the last notice the server pushed (32001) and the notice texts of the horn table.
public class HornManager : IManager
{
    private static HornManager _instance = new HornManager();
    public static HornManager instance
    {
        get { return _instance; }
    }

    private System_noticeDown _horn;

    // 最近一条系统公告
    public System_noticeDown horn
    {
        get { return _horn; }
    }

    public void Init()
    {
        _horn = null;
        ProtocolManager.AddListener<PtAction<System_noticeDown>>(PackageType.SYSTEM_NOTICE, _OnSystemNotice);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<System_noticeDown>>(PackageType.SYSTEM_NOTICE, _OnSystemNotice);
        _horn = null;
    }

    public HornList GetHorn(int id)
    {
        return Array.Find(TPLManager.instance.horntplItems, it => it.id == id);
    }

    private void _OnSystemNotice(int errCode, System_noticeDown down = null)
    {
        if (errCode != 0 || down == null || GetHorn(down.notice_id) == null)
        {
            return;
        }
        _horn = down;
        EventManager.Dispatch(this, HornNotes.SYSTEM_NOTICE);
    }
}
