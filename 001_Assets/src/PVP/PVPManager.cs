using Basic.Managers;
using NetProtocol;

// Whether another player has fought the player since he last looked at his fight records (pushed by 21008).
public class PVPManager : IManager
{
    private static PVPManager _instance = new PVPManager();
    public static PVPManager instance
    {
        get { return _instance; }
    }

    // 有新的被挑战记录 (显示红点)
    public bool isOperate;

    public void Init()
    {
        isOperate = false;
        ProtocolManager.AddListener(PackageType.PVP_FIGHT_NOTICE, _OnPVPFightNotice);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener(PackageType.PVP_FIGHT_NOTICE, _OnPVPFightNotice);
        isOperate = false;
    }

    private void _OnPVPFightNotice(int errCode)
    {
        if (errCode == 0)
        {
            isOperate = true;
        }
    }
}
