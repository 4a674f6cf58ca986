using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The physical strength as the server last counted it (64016, and 64017 when some is spent) and when; the bars add what came back since.
public class PlayerPhysicalStrengthManager : IManager
{
    private static PlayerPhysicalStrengthManager _instance = new PlayerPhysicalStrengthManager();
    public static PlayerPhysicalStrengthManager Instance
    {
        get { return _instance; }
    }

    private int _nowServerPlayerPhyStrength;
    private int _lastUpdatePhyStrengthTime;

    public int NowServerPlayerPhyStrength
    {
        get { return _nowServerPlayerPhyStrength; }
    }

    // 服务器最后一次计算体力的时间 (秒)
    public int LastUpdatePhyStrengthTime
    {
        get { return _lastUpdatePhyStrengthTime; }
    }

    public void Init()
    {
        _nowServerPlayerPhyStrength = 0;
        _lastUpdatePhyStrengthTime = 0;
        ProtocolManager.AddListener<PtAction<UpdatePhysicalStrength>>(PackageType.UPDATE_PHYSICAL_STRENGTH, _OnUpdatePhysicalStrength);
        ProtocolManager.AddListener<PtAction<UpdatePhysicalStrength>>(PackageType.SUBTRACT_PHYSICAL_STRENGTH, _OnUpdatePhysicalStrength);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<UpdatePhysicalStrength>>(PackageType.UPDATE_PHYSICAL_STRENGTH, _OnUpdatePhysicalStrength);
        ProtocolManager.RemoveListener<PtAction<UpdatePhysicalStrength>>(PackageType.SUBTRACT_PHYSICAL_STRENGTH, _OnUpdatePhysicalStrength);
    }

    private void _OnUpdatePhysicalStrength(int errCode, UpdatePhysicalStrength down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        _nowServerPlayerPhyStrength = down.physicalStrength;
        _lastUpdatePhyStrengthTime = down.lastUpdateTime;
        if (PlayerManager.me != null)
        {
            PlayerManager.me.playerPhysicalStrength = down.physicalStrength;
            EventManager.Dispatch(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        }
    }
}
