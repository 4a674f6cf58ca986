/*
 * Wraps a turn's table row: the constructor turns the parallel reward arrays into TurnReward
 * objects once, while the three enemy waves are rebuilt from the enemy table on every read, so
 * each fight gets fresh HeroDynamicData. Other properties pass row fields through.
 */
using System.Collections.Generic;

// A turn built from its table row: its rewards and its three waves of enemies.
public class Turn
{
    public TurnTplItem tpl;
    public List<TurnReward> itemRewards = new List<TurnReward>();

    public Turn(TurnTplItem tpl)
    {
        this.tpl = tpl;
        // reward_ids sets the count; reward_types and reward_counts are read at the same index, so
        // they need at least as many entries.
        int n = tpl.reward_ids == null ? 0 : tpl.reward_ids.Length;
        for (int i = 0; i < n; i++)
        {
            itemRewards.Add(new TurnReward
            {
                itemType = (TurnReward.Type)tpl.reward_types[i],
                itemId = tpl.reward_ids[i],
                count = tpl.reward_counts[i]
            });
        }
    }

    public int tplID { get { return tpl.tplID; } }
    public string sname { get { return tpl.sname; } }
    public string desc { get { return tpl.desc; } }
    public string icon { get { return tpl.icon; } }
    public int vit { get { return tpl.vit; } }
    public int lose_vit { get { return tpl.lose_vit; } }
    public int maxTimes { get { return tpl.max_times; } }
    /// <summary>
    /// Any non-zero value in the row means repeatable.
    /// </summary>
    public bool canRepeate { get { return tpl.can_repeate != 0; } }
    public string[] bgs { get { return tpl.bgs; } }
    public string[] musics { get { return tpl.musics; } }
    public int[] order0Energy { get { return tpl.order0_energy; } }
    public int[] order1Energy { get { return tpl.order1_energy; } }
    public int[] order2Energy { get { return tpl.order2_energy; } }

    // The enemy waves, new from the enemy table each time: a fight changes its heroes' data.
    public List<List<HeroDynamicData>> orders
    {
        // Each read builds three new lists, querying the enemy table again.
        get { return new List<List<HeroDynamicData>> { order0, order1, order2 }; }
    }

    public List<HeroDynamicData> order0 { get { return _Enemies(tpl.order0); } }
    public List<HeroDynamicData> order1 { get { return _Enemies(tpl.order1); } }
    public List<HeroDynamicData> order2 { get { return _Enemies(tpl.order2); } }

    private static List<HeroDynamicData> _Enemies(int[] ids)
    {
        List<HeroDynamicData> list = new List<HeroDynamicData>();
        // A wave with no ids is an empty list, not null.
        if (ids == null)
        {
            return list;
        }
        for (int i = 0; i < ids.Length; i++)
        {
            // An id with no enemy row is skipped.
            TurnEnemyTplItem e = BookManager.instance.GetTurnEnemy(ids[i]);
            if (e == null)
            {
                continue;
            }
            HeroDynamicData h = new HeroDynamicData();
            // The id is the 1-based position in the wave's array, counting skipped ids: ids [5,
            // 99, 7] with 99 missing give ids 1 and 3.
            h.id = (short)(i + 1);
            h.tplID = e.hero_id;
            h.grade = e.grade;
            h.star = e.star;
            h.level = e.level;
            // A non-zero is_boss marks the boss.
            h.isBoss = e.is_boss != 0;
            h.addData.addAttack = e.add_attack;
            h.addData.addMagic = e.add_magic;
            h.addData.addDefense = e.add_defense;
            h.addData.addAntiMagic = e.add_anti_magic;
            h.addData.addMaxHealth = e.add_max_health;
            h.addData.addAttackSpeed = e.add_attack_speed;
            list.Add(h);
        }
        return list;
    }
}
