using Basic.Managers;
using NetProtocol;

// Whether the arena has something new for the player (someone attacked him: 21008), shown on the town's arena button.
public class PVPManager : IManager
{
    private static PVPManager _instance = new PVPManager();
    public static PVPManager instance { get { return _instance; } }

    public bool isOperate;

    public void Init()
    {
        isOperate = false;
        ProtocolManager.AddListener(PackageType.PVP_FIGHT_NOTICE, _OnPVPNotice);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener(PackageType.PVP_FIGHT_NOTICE, _OnPVPNotice);
        isOperate = false;
    }

    /// <summary>
    /// args[0] is the error code. Only success raises the flag, and nothing here lowers it before
    /// Clear or the next Init.
    /// </summary>
    private void _OnPVPNotice(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            isOperate = true;
        }
    }
}
