/*
 * Keeps the server's skill-point state and adds regained points lazily, whenever skillPoint or
 * GetTime is read. _pointTime marks the server time at which the current count was valid. _Regain
 * adds one point per whole SKILL_POINT_INTERVAL passed, capped at the VIP maximum, and advances
 * _pointTime only by the whole intervals used, so partial progress carries over. At or over the
 * cap the clock is pinned to now, so regaining starts fresh once points are spent. A server push
 * replaces the whole state and resets the clock to the pushed time.
 */
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// Skill points (64012): a point comes back every SKILL_POINT_INTERVAL seconds up to the VIP level's maximum.
public class SkillTimeManager : IManager
{
    public const string UPDATE_SKILL_TIME = "UPDATE_SKILL_TIME";
    public const int SKILL_POINT_INTERVAL = 300;

    private static SkillTimeManager _instance = new SkillTimeManager();
    public static SkillTimeManager instance { get { return _instance; } }

    public Update_timeDown skill = new Update_timeDown();
    public int BuyTimes;            //今天买技能点的次数

    private long _pointTime;        //skill.point 计数时的服务器时间

    // 现在的技能点, 算上恢复的; 只记在 skill.point (64012、买点与 SkillInfo 都改它)
    public int skillPoint
    {
        get { _Regain(); return skill.point; }
        set { }     // SkillInfo 随后自己减 skill.point
    }

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<Update_timeDown>>(PackageType.UPDATE_SKILL_TIME, _OnUpdateTime);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_timeDown>>(PackageType.UPDATE_SKILL_TIME, _OnUpdateTime);
        skill = new Update_timeDown();
    }

    // 离恢复下一点还有几秒; 满了为 0
    public int GetTime()
    {
        _Regain();
        if (skill.point >= _MaxPoints())
        {
            return 0;
        }
        // E.g. 120 seconds after _pointTime gives 300 - 120 = 180 seconds left.
        return SKILL_POINT_INTERVAL - (int)TimeManager.instance.GetTimeInterval(_pointTime);
    }

    private void _Regain()
    {
        long now = TimeManager.instance.GetTimeInterval(0);
        if (skill.point >= _MaxPoints())
        {
            _pointTime = now;
            return;
        }
        // E.g. 3 points, max 10, 650 seconds since _pointTime: gained is 2, point becomes 5, and
        // _pointTime moves 600 ahead, leaving 50 seconds counted toward the next point.
        int gained = (int)((now - _pointTime) / SKILL_POINT_INTERVAL);
        if (gained > 0)
        {
            skill.point = Math.Min(_MaxPoints(), skill.point + gained);
            _pointTime += gained * SKILL_POINT_INTERVAL;
        }
    }

    private int _MaxPoints()
    {
        VipTplItem[] vips = TPLManager.instance.vipTplItems;
        int vip = PlayerManager.me == null ? 0 : PlayerManager.me.playerVipLevel;
        // Indexes the VIP table by VIP level. No player means level 0, and a missing table or a
        // level past its end gives a maximum of 0.
        return vips == null || vip >= vips.Length ? 0 : vips[vip].max_skill_pots;
    }

    private void _OnUpdateTime(int errCode, Update_timeDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        skill = down;
        BuyTimes = down.buyTimes;
        _pointTime = down.time;
        EventManager.Dispatch(this, UPDATE_SKILL_TIME);
    }
}
