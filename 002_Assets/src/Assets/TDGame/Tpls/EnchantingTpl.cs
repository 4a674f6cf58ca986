/*
 * Unity asset of per-grade enchanting settings. Each item parses its enchanting_exp text of
 * level,exp pairs into a per-level experience array on first use and keeps it. The total
 * experience and the highest level are then derived from that array. ClearEnchantingData drops
 * both cached values so the next call parses the text again.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class EnchantingTpl : ScriptableObject
{
    public EnchantingTplItem[] tpls;
}
[System.Serializable]
public class EnchantingTplItem
{
    public int equip_grade;             //装备阶级
    public string enchanting_exp;       //附魔加成经验列表（1级 2级 3级...）
    public int enchanting_cost;         //消耗xp点数
    public int convert_rate;            //经验转换比率
    public int diamond_cost;      //需要的铜钱

    /// <summary>
    /// Private and not marked for serialization, so Unity does not save it. Slot i holds the
    /// experience for level i+1.
    /// </summary>
    private int[] _enchantinExp
        = null;
    /// <summary>
    /// Zero means not yet counted, so if level 1 has no positive experience the count is redone on
    /// every call.
    /// </summary>
    private int _maxEnchantingLevel = 0;

    public int[] GetNeedEnchantingExp()
    {
        if (null != _enchantinExp
            && _enchantinExp.Length > 0)
        {
            return _enchantinExp;
        }

        // For "[{1,100},{2,250}]", the brackets are trimmed and splitting on "},{" gives "{1,100"
        // and "2,250}".
        string[] enchantLv = Regex.Split(enchanting_exp.Trim(new char[] { '[', ']' }), "},{");
        _enchantinExp = new int[enchantLv.Length];
        string[] expArr = new string[2];
        for (int i = 0; i < enchantLv.Length; ++i)
        {
            expArr = enchantLv[i].Trim(new char[] { '{', '}' }).Split(new char[] { ','});
            // Levels must run from 1 to the pair count. A level outside that range throws. A
            // repeated level overwrites its slot and leaves some other slot at zero.
            _enchantinExp[int.Parse(expArr[0]) - 1] = int.Parse(expArr[1]);
        }

        return _enchantinExp;
    }

    public int GetAllExp()
    {
        // Called only to fill the cache. With the pairs above, the total is 350.
        GetNeedEnchantingExp();

        int totalExp = 0;

        for (int i = 0; i < _enchantinExp.Length; ++i)
        {
            totalExp += _enchantinExp[i];
        }

        return totalExp;
    }

    public int GetMaxEnchantingLevel()
    {
        if (_maxEnchantingLevel == 0)
        {
            GetNeedEnchantingExp();

            for (int i = 0; i < _enchantinExp.Length; ++i)
            {
                // Counts only the leading run of positive values, so {100,250,0,50} gives 2.
                if (_enchantinExp[i] > 0)
                {
                    _maxEnchantingLevel++;
                }
                else
                {
                    break;
                }
            }
        }

        return _maxEnchantingLevel;
    }

    /// <summary>
    /// Call this after enchanting_exp changes. Otherwise the values cached from the old text keep
    /// being returned.
    /// </summary>
    public void ClearEnchantingData()
    {
        _enchantinExp = null;
        _maxEnchantingLevel = 0;
    }
}
