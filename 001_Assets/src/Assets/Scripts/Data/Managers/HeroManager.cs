/*
 * Holds the hero, star, grade and level-up tables, and splits every hero of data_hero into owned
 * and not owned. Init loads the tables, puts each hero in the unowned list and subscribes to the
 * hero push. Each push moves the named heroes to the owned list, rebuilds their levels, equipment
 * and skills, then dispatches UPDATE_HERO. Clear unsubscribes and empties both lists, so Init must
 * run again before the lists mean anything. Teams and tutorial progress are read from PlayerPrefs,
 * not from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The heroes: the hero tables, the heroes the player owns (pushed by the server, 64001) and the ones not owned yet.
public class HeroManager : IManager
{
    /// <summary>
    /// Values start at 3 and are the keys of GetHeroAllPropertyData's result. The member names are
    /// matched by reflection in _PropertyValue and also build the text key "Hero_" plus the name,
    /// so renaming a member changes both lookups.
    /// </summary>
    public enum OtherAddProperty
    {
        strength = 3,
        intelligence = 4,
        agility = 5,
        maxhealth = 6,
        attack = 7,
        magic = 8,
        defense = 9,
        anti_magic = 10,
        phy_crit = 11,
        magic_crit = 12,
        hpspeed = 13,
        mpspeed = 14,
        phy_pen = 15,
        magic_pen = 16,
        vampire = 17,
        cure = 18,
        dodge = 19,
        energy_cost_dec = 20,
    }

    // 远征中用过的英雄剩下的血和能量
    public class UserHeroData
    {
        public int heroHp;
        public int heroMp;
        public int maxHp;
    }

    // 战斗背景: 战斗没给背景时从中随机
    public string[] dotaBg = { "3005" };

    /// <summary>
    /// Event name dispatched, with this manager as sender, after each hero push has been applied.
    /// </summary>
    public const string UPDATE_HERO = "UPDATE_HERO";
    public static readonly int[] MAX_SKILL_LEVEL = { 90, 90, 90, 90 };

    // 品阶 1..10 的颜色 (1白 2绿 3蓝 4紫 5橙) 和同色中的 +几
    private static readonly int[] _GRADE_COLOR = { 1, 2, 2, 3, 3, 3, 4, 4, 4, 4 };
    /// <summary>
    /// Both tables are indexed by grade minus 1. Grade 6 gives color 3 and plus 2, shown as +2.
    /// Grades outside 1..10 are clamped to the first or last entry.
    /// </summary>
    private static readonly int[] _GRADE_PLUS = { 0, 0, 1, 0, 1, 2, 0, 1, 2, 3 };

    private static HeroManager _instance = new HeroManager();
    public static HeroManager instance { get { return _instance; } }

    /// <summary>
    /// These start empty, so a lookup before Init finds nothing instead of throwing.
    /// </summary>
    private HeroTplItem[] _heroTpls = new HeroTplItem[0];
    private HeroStarTplItem[] _heroStarTpls = new HeroStarTplItem[0];
    private HeroGradeTplItem[] _heroGradeTpls = new HeroGradeTplItem[0];
    /// <summary>
    /// After Init sorts the rows, index i holds next_exp of the row with the i-th lowest level.
    /// </summary>
    private List<int> _heroLvupTplItems = new List<int>();

    /// <summary>
    /// Filled only by _OnUpdateHero, which also removes the same tplID from the unowned list.
    /// </summary>
    private List<HeroData> _mercenaries = new List<HeroData>();
    private List<HeroData> _unmercenaries = new List<HeroData>();

    /// <summary>
    /// Clear empties this; nothing in this class fills it.
    /// </summary>
    public Dictionary<int, UserHeroData> usedHeroData = new Dictionary<int, UserHeroData>();
    public Color fullExpColor = new Color(1f, 0.8f, 0f);
    public Color notFullExpColor = new Color(0.2f, 0.8f, 1f);

    public void Init()
    {
        _heroTpls = Resourcer.GetTPL<HeroTplItem>("data_hero");
        _heroStarTpls = Resourcer.GetTPL<HeroStarTplItem>("data_hero_star");
        _heroGradeTpls = Resourcer.GetTPL<HeroGradeTplItem>("data_hero_grade");
        HeroLvupTplItem[] lvups = Resourcer.GetTPL<HeroLvupTplItem>("data_hero_lvup");
        // The rows are sorted before being projected to next_exp, so the list follows level order
        // whatever the table's row order.
        Array.Sort(lvups, (a, b) => a.level.CompareTo(b.level));
        _heroLvupTplItems = new List<HeroLvupTplItem>(lvups).ConvertAll(it => it.next_exp);

        _mercenaries = new List<HeroData>();
        _unmercenaries = new List<HeroData>();
        foreach (HeroTplItem tpl in _heroTpls)
        {
            // Every table hero starts as not owned; the owned list stays empty until the first
            // hero push.
            _unmercenaries.Add(new HeroData(tpl.tplID));
        }
        // Added here and removed in Clear, so Init and Clear have to alternate for the handler to
        // be subscribed once.
        ProtocolManager.AddListener<PtAction<Update_heroDown[]>>(PackageType.UPDATE_HERO, _OnUpdateHero);
    }

    public void Clear()
    {
        // The tables stay loaded; only the player's heroes and the subscription are dropped.
        ProtocolManager.RemoveListener<PtAction<Update_heroDown[]>>(PackageType.UPDATE_HERO, _OnUpdateHero);
        _mercenaries.Clear();
        _unmercenaries.Clear();
        usedHeroData.Clear();
    }

    #region 表
    public HeroTplItem GetHeroTplItem(int tplID)
    {
        // A linear search that returns null when tplID is not in data_hero; _OnUpdateHero relies
        // on that null to skip unknown heroes.
        return Array.Find(_heroTpls, it => it.tplID == tplID);
    }

    // 该英雄每个星级的一行, 按星级排好
    public HeroStarTplItem[] GetHeroStarTplItem(int tplID)
    {
        // Each call returns a new array, empty when the hero has no star rows.
        HeroStarTplItem[] items = Array.FindAll(_heroStarTpls, it => it.tplID == tplID);
        Array.Sort(items, (a, b) => a.star.CompareTo(b.star));
        return items;
    }

    // 该英雄每个品阶的一行, 按品阶排好
    public HeroGradeTplItem[] GetHeroGradeTplItem(int tplID)
    {
        HeroGradeTplItem[] items = Array.FindAll(_heroGradeTpls, it => it.tplID == tplID);
        Array.Sort(items, (a, b) => a.grade.CompareTo(b.grade));
        return items;
    }

    // 每一级升到下一级累计需要的经验
    public List<int> heroLvupTplItems
    {
        get { return _heroLvupTplItems; }
    }

    public EquipTplItem GetEquipTpl(int id)
    {
        return Array.Find(TPLManager.instance.equipTplItems, it => it.id == id);
    }

    public SkillTplItem GetSkillTpl(int heroID, int position)
    {
        return Array.Find(TPLManager.instance.skillTplTplItems, it => it.hero_id == heroID && it.positon == position);
    }

    public int GetStarLevelByBirthSoulStone(int birthSoulStone)
    {
        // The first star row whose soul-stone need equals the given count decides; with no match
        // the result is star 1.
        HeroStarTplItem item = Array.Find(_heroStarTpls, it => it.needSoulStone == birthSoulStone);
        return item == null ? 1 : item.star;
    }
    #endregion

    #region 英雄
    // 已拥有的英雄
    public List<HeroData> mercenaries
    {
        get { return _mercenaries; }
    }

    // 未拥有的英雄
    public List<HeroData> unmercenaries
    {
        get { return _unmercenaries; }
    }

    public HeroData GetHeroByPetid(int tplID)
    {
        // Returns the first owned hero with that tplID, or null.
        return _mercenaries.Find(it => it.tplID == tplID);
    }

    public HeroData GetUnHeroByPetid(int tplID)
    {
        return _unmercenaries.Find(it => it.tplID == tplID);
    }

    // 拥有的或未拥有的
    public HeroData GetAllHeroByPetid(int tplID)
    {
        // Owned wins, so a hero found in both lists comes back as the owned one.
        return GetHeroByPetid(tplID) ?? GetUnHeroByPetid(tplID);
    }

    // 一个新的英雄, 由调用者填动态数据
    public HeroData GetHeroDataClone(int tplID)
    {
        return new HeroData(tplID);
    }

    // position 为装备位置 0..5
    public EquipData GetEquipData(int heroID, int position)
    {
        HeroData hero = GetHeroByPetid(heroID);
        // Returns null for a hero not owned; a position outside hero.equips throws instead of
        // returning null.
        return hero == null ? null : hero.equips[position];
    }

    // 有英雄可以召唤, 或有英雄的装备可以穿或锻造
    public bool CanOperate()
    {
        // A hero can be summoned once the player holds at least birthSoulStone of his soul stones,
        // e.g. 30 stones against a need of 30.
        if (_unmercenaries.Exists(h => ItemManager.instance.GetGoodsNum(h.soulStoneTplID) >= h.birthSoulStone))
        {
            return true;
        }
        foreach (HeroData hero in _mercenaries)
        {
            for (int i = 0; i < hero.equips.Count; i++)
            {
                // Slots already worn are skipped, so only empty slots count.
                if (hero.equips[i].dynamicData != null && hero.equips[i].dynamicData.isEnabled)
                {
                    continue;
                }
                // A slot counts if the item is held and the forging level allows it, or if all the
                // materials to forge it are there.
                if ((ItemManager.instance.IfHasEquipment(hero.tplID, i) && ItemManager.instance.IsForgingLevelEnough(hero.tplID, i))
                    || ItemManager.instance.IsForgingMaterialsEnough(hero.tplID, i))
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 每项属性 (键为 OtherAddProperty 的值)
    public Dictionary<int, AllProperty> GetHeroAllPropertyData(HeroData hero)
    {
        Dictionary<int, AllProperty> all = new Dictionary<int, AllProperty>();
        // Makes one entry per enum member, keyed by its int value, e.g. 11 for phy_crit.
        foreach (OtherAddProperty p in Enum.GetValues(typeof(OtherAddProperty)))
        {
            AllProperty item = new AllProperty();
            // The text key is built from the member name, e.g. Hero_phy_crit.
            item.heroPropertyName = OTManager.Get("Hero_" + p);
            item.heroProperty = _PropertyValue(hero, p);
            // Only worn equipment and skills that have dynamic data add to the total; Sum of an
            // empty list is 0.
            item.equipsProperty = hero.equips.FindAll(e => e.dynamicData != null && e.dynamicData.isEnabled).ConvertAll(e => _PropertyValue(e, p)).Sum();
            item.skillProperty = hero.skills.FindAll(sk => sk.dynamicData != null).ConvertAll(sk => _PropertyValue(sk, p)).Sum();
            all[(int)p] = item;
        }
        return all;
    }

    // HeroData, EquipData 和 SkillData 中与该属性同名的值 (不计大小写和下划线)
    private static int _PropertyValue(object data, OtherAddProperty p)
    {
        // Underscores are dropped on both sides and case is ignored, so phy_crit matches a
        // property named PhyCrit or phy_crit.
        string name = p.ToString().Replace("_", "");
        foreach (PropertyInfo info in data.GetType().GetProperties())
        {
            // Only public int properties are checked, so fields and other types never match. The
            // first match is returned, and 0 if there is none.
            if (info.PropertyType == typeof(int) && string.Equals(info.Name.Replace("_", ""), name, StringComparison.OrdinalIgnoreCase))
            {
                return (int)info.GetValue(data);
            }
        }
        return 0;
    }

    // 有英雄穿着装备
    public bool HasEquip()
    {
        return _mercenaries.Exists(h => h.equips.Exists(e => e.dynamicData != null && e.dynamicData.isEnabled));
    }
    public int GetHeroGradeColor(int grade)
    {
        // The clamp keeps any grade in range: 0 reads as grade 1 and 15 as grade 10.
        return _GRADE_COLOR[Mathf.Clamp(grade - 1, 0, _GRADE_COLOR.Length - 1)];
    }

    public string GetHeroGradeLevel(int grade)
    {
        int plus = _GRADE_PLUS[Mathf.Clamp(grade - 1, 0, _GRADE_PLUS.Length - 1)];
        return plus > 0 ? "+" + plus : "";
    }

    // 名字后面的 +几, 用品阶的颜色
    public string ShowGradeTxtByLevel(int grade)
    {
        string plus = GetHeroGradeLevel(grade);
        // Grades without a plus (1, 2, 4 and 7) get no text at all.
        if (plus == "")
        {
            return "";
        }
        Color color = ItemManager.instance.GetGradeColor(GetHeroGradeColor(grade));
        // Builds a [RRGGBB]text[-] color tag from the grade color, with each channel truncated
        // rather than rounded: r 1, g 0.5, b 0 gives [FF7F00]+1[-].
        return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), plus);
    }
    #endregion

    #region 新手引导送的英雄
    // 引导放完送英雄的过场 (CopyDotaAnimation) 以前, 他不算拥有的. 引导的进度是引导记在本机的那份
    // (GuideMediator 的 key: ZSZB_TOTURIAL_服务器_玩家), 15 级以上的玩家和不放引导时都算放完了
    public List<HeroData> SubHeroByToturial(List<HeroData> heroes)
    {
        // Returns the same list when the guide hero has been shown, and otherwise a new, filtered
        // list.
        return _IsGuideHeroShown() ? heroes : heroes.FindAll(h => !LotteryGoodsDownManager.Instance.IsGuideHero(h.tplID));
    }

    public List<HeroData> AddHeroByToturial(List<HeroData> heroes)
    {
        if (!_IsGuideHeroShown())
        {
            // Changes the caller's list in place, adding the owned guide heroes not yet in it, and
            // returns that same list.
            heroes.AddRange(_mercenaries.FindAll(h => LotteryGoodsDownManager.Instance.IsGuideHero(h.tplID) && !heroes.Contains(h)));
        }
        return heroes;
    }

    private bool _IsGuideHeroShown()
    {
        // Each of these cases counts as shown, so the guide hero is treated as owned.
        if (!GameConfig.instance.hasToturial || PlayerManager.me == null || PlayerManager.me.playerLevel > 15 || AccountManager.instance.gameServer == null)
        {
            return true;
        }
        string key = GuideMediator.KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId;
        // An empty or missing value splits into one empty entry, so it never matches.
        string[] over = PlayerPrefs.GetString(key, "").Split(',');
        return Array.IndexOf(over, ((int)ToturialType.CopyDotaAnimation).ToString()) >= 0;
    }
    #endregion

    #region 阵容 (存在本机, 按玩家、阵容类型和编号)
    public List<int> GetTeamIDsFromPlayerPrefs(byte type, int id)
    {
        string ids = PlayerPrefs.GetString(_TeamKey(type, id), "");
        List<int> team = new List<int>();
        // Empty entries are dropped; an entry that is not a number makes int.Parse throw.
        foreach (string s in ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            team.Add(int.Parse(s));
        }
        return team;
    }

    public void SaveTeamIDsFromPlayerPrefs(byte type, List<int> ids, int id)
    {
        PlayerPrefs.SetString(_TeamKey(type, id), string.Join(",", ids));
        // Saves to disk at once rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }

    // 阵容中拥有的英雄
    public List<int> GetTeamHeroIDs(int type, int id = 0)
    {
        // Ids of heroes no longer owned are dropped from the result but stay in the stored string.
        return GetTeamIDsFromPlayerPrefs((byte)type, id).FindAll(heroId => GetHeroByPetid(heroId) != null);
    }

    public List<HeroData> GetTeamHeroData(int type)
    {
        // Always reads team number 0 of the given type.
        return GetTeamHeroIDs(type).ConvertAll(id => GetHeroByPetid(id));
    }

    private string _TeamKey(byte type, int id)
    {
        // The key joins player, type and number, so each player on the device keeps separate
        // teams.
        return "team_" + PlayerManager.instance.playerId + "_" + type + "_" + id;
    }
    #endregion

    private void _OnUpdateHero(int errCode, Update_heroDown[] down)
    {
        // A failed or empty push changes nothing and dispatches no event.
        if (errCode != 0 || down == null)
        {
            return;
        }
        foreach (Update_heroDown d in down)
        {
            HeroData hero = GetHeroByPetid(d.pet_id);
            // Ids missing from data_hero are logged and skipped; the rest of the push still
            // applies.
            if (hero == null && GetHeroTplItem(d.pet_id) == null)
            {
                Log.Error("HeroManager: no hero " + d.pet_id + " in data_hero");
                continue;
            }
            if (hero == null)
            {
                // On the first push that names this hero, he moves from the not-owned list to the
                // owned one.
                hero = new HeroData(d.pet_id);
                _mercenaries.Add(hero);
                _unmercenaries.RemoveAll(it => it.tplID == d.pet_id);
            }
            HeroDynamicData data = new HeroDynamicData();
            data.ownerID = d.player_id;
            data.tplID = d.pet_id;
            data.grade = d.tone;
            data.star = d.star_level;
            data.level = d.level;
            data.exp = d.exprience;
            if (d.skill_sum != null)
            {
                foreach (Skill_sum s in d.skill_sum)
                {
                    // Server positions start at 1; out-of-range positions are ignored, and those
                    // slots keep whatever the new object holds.
                    if (s.pos >= 1 && s.pos <= data.skillLvs.Length)
                    {
                        data.skillLvs[s.pos - 1] = s.id;
                    }
                }
            }
            if (d.equipment_sum != null)
            {
                foreach (Equipment_sum e in d.equipment_sum)
                {
                    // Example: baseEquipID [501, 502, 503] with a worn id of 502 gives grade 2; an
                    // id not in the list gives 0.
                    if (e.pos >= 1 && e.pos <= data.equipGrades.Length)
                    {
                        // 穿着的是第几阶的装备
                        data.equipGrades[e.pos - 1] = hero.equips[e.pos - 1].baseEquipID.IndexOf(e.id) + 1;
                        data.equipEnchs[e.pos - 1] = e.enchantExp;
                    }
                }
            }
            // Every push replaces the dynamic data with a new object rather than merging into the
            // old one.
            hero.dynamicData = data;
            // Equipment data is built from the new hero data and placed by each item's
            // positionIndex.
            data.BuildEquipDynamicData(hero).ForEach(it => hero.equips[it.positionIndex].dynamicData = it);
            for (int i = 0; i < hero.skills.Count; i++)
            {
                // Skill i gets position i + 1 and its level from skillLvs, matching the 1-based
                // server positions above.
                hero.skills[i].dynamicData = new SkillDynamicData { heroID = d.pet_id, position = i + 1, level = data.skillLvs[i] };
            }
        }
        // Dispatched once per push, after all entries, even when every entry was skipped.
        EventManager.Dispatch(this, UPDATE_HERO);
    }
}
