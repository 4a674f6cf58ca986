using Basic.Interfaces;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// Keeps the connection alive once in the game: pings the server (10006) every half minute and sets the server clock from its answer.
public class PingManager : IManager, ITickObject
{
    public const float PING_INTERVAL = 30f;

    private static PingManager _instance = new PingManager();
    public static PingManager instance
    {
        get { return _instance; }
    }

    private float _nextPingTime;

    public void Init()
    {
        _nextPingTime = Time.time + PING_INTERVAL;
        ProtocolManager.AddListener<PtAction<PingResult>>(PackageType.PING, _OnPing);
        Engine.AddTickObject(this);
    }

    public void Clear()
    {
        Engine.RemoveTickObject(this);
        ProtocolManager.RemoveListener<PtAction<PingResult>>(PackageType.PING, _OnPing);
    }

    public void Update()
    {
        if (Time.time >= _nextPingTime)
        {
            _nextPingTime = Time.time + PING_INTERVAL;
            ProtocolManager.Send(PackageType.PING, null);
        }
    }

    private void _OnPing(int errCode, PingResult down = null)
    {
        if (errCode == 0 && down != null && down.unixtime > 0)
        {
            TimeManager.instance.SetSystemTime(down.unixtime);
        }
    }
}
