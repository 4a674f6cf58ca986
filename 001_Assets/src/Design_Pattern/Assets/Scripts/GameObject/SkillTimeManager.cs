using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The skill points: how many the player has (64012), the buys made today, and the countdown to the next point.
public class SkillTimeManager : IManager
{
    // 恢复一点技能点的秒数
    public const int SKILL_POINT_INTERVAL = 300;

    private static SkillTimeManager _instance = new SkillTimeManager();
    public static SkillTimeManager instance
    {
        get { return _instance; }
    }

    private Update_timeDown _skill = new Update_timeDown();
    private int _skillPoint;
    private long _nextPointAt;

    // 服务器给的技能点 (time 为到下一点的秒数)
    public Update_timeDown skill
    {
        get { return _skill; }
    }

    // 界面上显示的技能点
    public int skillPoint
    {
        get { return _skillPoint; }
        set { _skillPoint = value; }
    }

    // 今天购买技能点的次数
    public int BuyTimes
    {
        get { return _skill.buyTimes; }
        set { _skill.buyTimes = value; }
    }

    public void Init()
    {
        _skill = new Update_timeDown();
        _skillPoint = 0;
        ProtocolManager.AddListener<PtAction<Update_timeDown>>(PackageType.UPDATE_SKILL_TIME, _OnUpdateTime);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_timeDown>>(PackageType.UPDATE_SKILL_TIME, _OnUpdateTime);
    }

    // 到下一个技能点的秒数; 时间到了就加上恢复的点数, 点数满时为 0
    public int GetTime()
    {
        long now = TimeManager.instance.GetTimeInterval(0);
        int max = _MaxPoint();
        while (_skill.point < max && now >= _nextPointAt)
        {
            _skill.point++;
            _skillPoint++;
            _nextPointAt += SKILL_POINT_INTERVAL;
        }
        if (_skill.point >= max)
        {
            _nextPointAt = now + SKILL_POINT_INTERVAL;
            return 0;
        }
        return (int)(_nextPointAt - now);
    }

    private int _MaxPoint()
    {
        VipTplItem[] vips = TPLManager.instance.vipTplItems;
        if (PlayerManager.me == null || vips == null || vips.Length == 0)
        {
            return 0;
        }
        return vips[System.Math.Min((int)PlayerManager.me.playerVipLevel, vips.Length - 1)].max_skill_pots;
    }

    private void _OnUpdateTime(int errCode, Update_timeDown down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        _skill = down;
        _skillPoint = down.point;
        _nextPointAt = TimeManager.instance.GetTimeInterval(0) + down.time;
    }
}
