/*
 * The regular strength push and the spend push both go to one handler. That handler stores the
 * amount and its server timestamp here and copies the amount into the player's data. The copy, and
 * the UPDATE_PLAYER event sent with PlayerManager as sender, happen only once the player data
 * exists. Before then, only the two fields here change. Clear removes the listeners but keeps the
 * last values.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The player's physical strength as the server last gave it (64016, and 64017 when spent) and when it was last updated.
public class PlayerPhysicalStrengthManager : IManager
{
    private static PlayerPhysicalStrengthManager _instance = new PlayerPhysicalStrengthManager();
    public static PlayerPhysicalStrengthManager Instance { get { return _instance; } }

    public int NowServerPlayerPhyStrength;
    public int LastUpdatePhyStrengthTime;   //服务器时间, 秒

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<UpdatePhysicalStrength>>(PackageType.UPDATE_PHYSICAL_STRENGTH, _OnUpdate);
        ProtocolManager.AddListener<PtAction<UpdatePhysicalStrength>>(PackageType.SUBTRACT_PHYSICAL_STRENGTH, _OnUpdate);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<UpdatePhysicalStrength>>(PackageType.UPDATE_PHYSICAL_STRENGTH, _OnUpdate);
        ProtocolManager.RemoveListener<PtAction<UpdatePhysicalStrength>>(PackageType.SUBTRACT_PHYSICAL_STRENGTH, _OnUpdate);
    }

    private void _OnUpdate(int errCode, UpdatePhysicalStrength down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        NowServerPlayerPhyStrength = down.physicalStrength;
        LastUpdatePhyStrengthTime = down.lastUpdateTime;
        // Reuses PlayerManager's event, so listeners for player updates also see the new strength.
        if (PlayerManager.me != null)
        {
            PlayerManager.me.playerPhysicalStrength = down.physicalStrength;
            EventManager.Dispatch(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        }
    }
}
