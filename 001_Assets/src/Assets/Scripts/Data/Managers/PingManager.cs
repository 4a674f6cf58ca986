/*
 * Counts frame time in Update, which runs once Init adds the manager to Engine's tick list, and
 * sends a bodiless PING each time the count reaches PING_INTERVAL. The reply hands the server's
 * unix time to TimeManager, which the other managers read as server time. Init calls Clear first,
 * so a repeated Init undoes the previous registration and restarts the count.
 */
using Basic.Interfaces;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// Keeps the connection alive once in the game: a ping (10006) every PING_INTERVAL seconds; the reply sets the server clock.
public class PingManager : IManager, ITickObject
{
    public const float PING_INTERVAL = 30f;

    private static PingManager _instance = new PingManager();
    public static PingManager instance { get { return _instance; } }

    private float _elapsed;

    public void Init()
    {
        Clear();
        ProtocolManager.AddListener<PtAction<PingResult>>(PackageType.PING, _OnPing);
        Engine.AddTickObject(this);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<PingResult>>(PackageType.PING, _OnPing);
        Engine.RemoveTickObject(this);
        _elapsed = 0f;
    }

    public void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= PING_INTERVAL)
        {
            // Reset to zero rather than reduced by the interval, so a long frame's overshoot is
            // dropped and the next ping comes a full interval later.
            _elapsed = 0f;
            ProtocolManager.Send(PackageType.PING, null);
        }
    }

    private void _OnPing(int errCode, PingResult down)
    {
        if (errCode == 0 && down != null)
        {
            TimeManager.instance.SetSystemTime(down.unixtime);
        }
    }
}
