/*
 * Holds one equipment template row: attributes, forging cost and level, and upgrade cost.
 * lvupNeedItems parses the lvup_need_items text into item id and count pairs on its first read and
 * caches the list.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.Serializable]
public class EquipTplItem
{
    public int id;
    public string name;
    public string desc;
    public int icon;
    public int strength;
    public int intelligence;
    public int agility;
    public int maxhealth;
    public int maxenergy;
    public int attack;
    public int magic;
    public int defense;
    public int antimagic;
    public int phycrit;
    public int magiccrit;
    public int hpspeed;
    public int mpspeed;
    public int phypen;
    public int magicpen;
    public int vampire;
    public int cure;
    public int dodge;
    public int energycostdec;
    public int attackdistance;
    public int attackspeed;
    public int movespeed;
    public int forgingcost;         //锻造费用
    public int forginglevel;        //锻造需要的英雄等级
    public int lvup_need_coin;
    public string lvup_need_items;  //进阶需要的道具 [{道具id,数量},...]
    public int gradeColor;

    /// <summary>
    /// This stays null until first read; later changes to lvup_need_items are not seen.
    /// </summary>
    private List<LvupItem> _lvupNeedItems;

    public List<LvupItem> lvupNeedItems
    {
        get
        {
            if (_lvupNeedItems == null)
            {
                _lvupNeedItems = new List<LvupItem>();
                // A null or empty field gives an empty list.
                string items = string.IsNullOrEmpty(lvup_need_items) ? "" : lvup_need_items.Trim(new char[] { '[', ']' });
                if (items.Length > 0)
                {
                    // "[{1001,2},{1002,5}]" trims to "{1001,2},{1002,5}" and splits into "{1001,2"
                    // and "1002,5}", each trimmed of braces below.
                    foreach (string item in Regex.Split(items, "},{"))
                    {
                        string[] pair = item.Trim(new char[] { '{', '}' }).Split(',');
                        // int.Parse throws on a non-numeric id or count, and a pair with no comma
                        // fails on pair[1].
                        _lvupNeedItems.Add(new LvupItem { id = int.Parse(pair[0]), num = int.Parse(pair[1]) });
                    }
                }
            }
            return _lvupNeedItems;
        }
    }
}
