/*
 * Derives one equipment piece's stat block from a template chosen by the current grade, the hero
 * type and an enchant level. Assigning an enabled dynamicData runs _ResetBaseData, which zeroes
 * the enchant level and fills each cached stat with the type's formula over the template and the
 * three attributes. It then asks EnchantingManager for the level from enchantExp and the
 * template's gradeColor and rescales each stat through GetNearestInt. The stat properties return
 * these cached fields, so they change only when dynamicData is replaced, while strength,
 * intelligence, agility, name and the other template-backed values are read from tpl on every
 * access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// equip's dynamic data
/// </summary>
[Serializable]
public class EquipData
{
	/// <summary>
	/// Source of grade, enchantExp and isEnabled; assigning a different instance is what triggers
	/// recomputation of the cached stats below.
	/// </summary>
	private EquipDynamicData _dynamicData;
	/// <summary>
	/// Cached final stats, written by one of the _Calc methods and then rescaled by _CalcEnch; they
	/// stay 0 until an enabled dynamicData has been assigned.
	/// </summary>
	private int _maxHealth;
	private int _maxEnergy;
	private int _attack;
	private int _magic;
	private int _defense;
	private int _antiMagic;
	private int _phyCrit;
	private int _magicCrit;
	private int _hpSpeed;
	private int _mpSpeed;
	private int _phyPen;
	private int _magicPen;
	private int _vampire;
	private int _cure;
	private int _dodge;
	private int _energyCostDec;
	private int _attackDistance;
	private int _attackSpeed;
	private int _moveSpeed;
	/// <summary>
	/// Template IDs indexed by gradeIndex; tpl indexes it directly, so an entry must exist at the
	/// current gradeIndex before any template-backed value is read.
	/// </summary>
	private List<int> _baseEquipID = new List<int>();
	/// <summary>
	/// Current enchant level, also read by the strength, intelligence and agility getters; it
	/// indexes ENCH_BY_LV, so it has to stay within 0 to 5.
	/// </summary>
	private int _enchLv;
	private HeroType _type;
    /// <summary>
    /// Per-level argument passed to GetNearestInt, indexed by _enchLv.
    /// </summary>
    private static int[] ENCH_BY_LV =  {100, 120, 140, 160, 180, 200};

	
	public EquipDynamicData dynamicData
	{
		set
		{
			// Assigning an equal value does nothing, so edits made inside the already assigned
			// object are not reflected until another object is set.
			if (_dynamicData != value)
			{
				_dynamicData = value;
				// A disabled value is stored, but the cached stats keep whatever they held before.
				if (_dynamicData.isEnabled)
				{
					_ResetBaseData();
				}
			}
		}
		
		get
		{
			return _dynamicData;
		}
	}
	
    //强化等级
    public int enchLv
    {
        get { return _enchLv;}
    }

	//rebuild data when property data changed
	private void _ResetBaseData()
	{
		//base attributes are calculated without enchanting
		_enchLv = 0;
		//add basic base attribute growing
		switch (type)
		{
			// Each type has its own formula set; HP, magic, defense, anti-magic and physical crit
			// are computed identically in all three, and only attack differs.
			case HeroType.Srength:
				_CalcStrength();
				break;
			
			case HeroType.Intelligence:
				_CalcIntelligence();
				break;
			case HeroType.Agility:
				_CalcAgility();
				break;
			// Any other type leaves the stats from the previous calculation in place before
			// enchant scaling runs.
			default:
				break;	
		}

        //强化属性修改
		//calc enchanting property
		_enchLv = EnchantingManager.instance.GetEnchantingLevel(_dynamicData.enchantExp, tpl.gradeColor); 
		// Rescales the cached stats in place, so it must run once per base recalculation or the
		// scaling would be applied again.
		_CalcEnch();
	}

    //强化属性修改
    private void _CalcEnch()
    {
        // Level 0 keeps the base values; any other level replaces every stat with GetNearestInt of
        // that stat and the table entry, e.g. level 2 passes 140 for each stat.
        if (_enchLv != 0)
        {
            _maxHealth = EnchantingManager.instance.GetNearestInt(_maxHealth, ENCH_BY_LV[_enchLv]);                        
		    _maxEnergy = EnchantingManager.instance.GetNearestInt(_maxEnergy, ENCH_BY_LV[_enchLv]);                        
		    _attack = EnchantingManager.instance.GetNearestInt(_attack, ENCH_BY_LV[_enchLv]);                        
		    _magic = EnchantingManager.instance.GetNearestInt(_magic, ENCH_BY_LV[_enchLv]);                        
		    _defense = EnchantingManager.instance.GetNearestInt(_defense, ENCH_BY_LV[_enchLv]);                        
		    _antiMagic = EnchantingManager.instance.GetNearestInt(_antiMagic, ENCH_BY_LV[_enchLv]);                        
		    _phyCrit = EnchantingManager.instance.GetNearestInt(_phyCrit, ENCH_BY_LV[_enchLv]);                        
		    _magicCrit = EnchantingManager.instance.GetNearestInt(_magicCrit, ENCH_BY_LV[_enchLv]);                        
		    _hpSpeed = EnchantingManager.instance.GetNearestInt(_hpSpeed, ENCH_BY_LV[_enchLv]);                        
		    _mpSpeed = EnchantingManager.instance.GetNearestInt(_mpSpeed, ENCH_BY_LV[_enchLv]);                        
		    _phyPen = EnchantingManager.instance.GetNearestInt(_phyPen, ENCH_BY_LV[_enchLv]);                        
		    _magicPen = EnchantingManager.instance.GetNearestInt(_magicPen, ENCH_BY_LV[_enchLv]);                        
		    _vampire = EnchantingManager.instance.GetNearestInt(_vampire, ENCH_BY_LV[_enchLv]);                        
		    _cure = EnchantingManager.instance.GetNearestInt(_cure, ENCH_BY_LV[_enchLv]);                        
		    _dodge = EnchantingManager.instance.GetNearestInt(_dodge, ENCH_BY_LV[_enchLv]);                        
		    _energyCostDec = EnchantingManager.instance.GetNearestInt(_energyCostDec, ENCH_BY_LV[_enchLv]);
		    _attackDistance = EnchantingManager.instance.GetNearestInt(_attackDistance, ENCH_BY_LV[_enchLv]);
		    _attackSpeed = EnchantingManager.instance.GetNearestInt(_attackSpeed, ENCH_BY_LV[_enchLv]);
		    _moveSpeed = EnchantingManager.instance.GetNearestInt(_moveSpeed, ENCH_BY_LV[_enchLv]);        
        }
    }

	/// <summary>
	/// Agility set: attack gains 1.4 per agility point, e.g. template attack 50 with agility 10
	/// gives (int)(50 + 14.0) = 64.
	/// </summary>
	private void _CalcAgility()
	{
		#region HP
		// All three sets add 18 HP per strength point, e.g. maxhealth 300 with strength 5 gives
		// 390.
		_maxHealth = tpl.maxhealth + strength * 18;
		#endregion

		#region MP
		_maxEnergy = tpl.maxenergy;
		#endregion

		#region Attack
		_attack = (int)(tpl.attack + agility * 1.4f);
		#endregion

		#region Magic
		_magic = (int)(tpl.magic + intelligence * 2.4f);
		#endregion

		#region Defense
		// Integer division drops remainders: agility 20 and strength 20 add 20/14 = 1 and 20/7 =
		// 2, so template defense 10 becomes 13.
		_defense = tpl.defense + (agility / 14) + (strength / 7);
		#endregion

		#region Anti Magic
		// The cast truncates the float sum: intelligence 25 adds 2.5, so antimagic 8 becomes
		// (int)10.5 = 10.
		_antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
		#endregion

		#region Phy crital
		_phyCrit = (int)(tpl.phycrit + agility * 0.4f);
		#endregion

		#region Magic crital
		// From here on, every stat is copied unchanged from the template in all three sets.
		_magicCrit = tpl.magiccrit;
		#endregion

		#region HP recover
		_hpSpeed = tpl.hpspeed;
		#endregion

		#region Energy recover
		_mpSpeed = tpl.mpspeed;
		#endregion

		#region phycal penetrate
		_phyPen = tpl.phypen;
		#endregion

		#region magic penetrate
		_magicPen = tpl.magicpen;
		
		#endregion
		
		#region	vampire
		_vampire = tpl.vampire;
		#endregion
		
		#region Treat
		_cure = tpl.cure;
		#endregion
		
		#region Miss
		_dodge = tpl.dodge;
		#endregion
		
		#region Skill cost
		_energyCostDec = tpl.energycostdec;
		#endregion

		#region Attack distance
		_attackDistance = tpl.attackdistance;
		#endregion

		#region attack speed
		_attackSpeed = tpl.attackspeed;
		#endregion

		#region move speed
		_moveSpeed = tpl.movespeed;
		#endregion
	}

	/// <summary>
	/// Same as the agility set except attack, which adds intelligence at 1 per point plus agility
	/// at 0.4: attack 50, intelligence 20, agility 10 gives 50 + 20 + 4 = 74.
	/// </summary>
	private void _CalcIntelligence()
	{
		#region HP
		_maxHealth = tpl.maxhealth + strength * 18;
		#endregion

		#region MP
		_maxEnergy = tpl.maxenergy;
		#endregion

		#region Attack
		_attack = (int)(tpl.attack + intelligence * 1 + agility * 0.4f);
		#endregion

		#region Magic
		_magic = (int)(tpl.magic + intelligence * 2.4f);
		#endregion

		#region Defense
		_defense = tpl.defense + (agility / 14) + (strength / 7);
		#endregion

		#region Anti Magic
		_antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
		#endregion

		#region Phy crital
		_phyCrit = (int)(tpl.phycrit + agility * 0.4f);
		#endregion

		#region Magic crital
		_magicCrit = tpl.magiccrit;
		#endregion

		#region HP recover
		_hpSpeed = tpl.hpspeed;
		#endregion

		#region Energy recover
		_mpSpeed = tpl.mpspeed;
		#endregion

		#region phycal penetrate
		_phyPen = tpl.phypen;
		#endregion

		#region magic penetrate
		_magicPen = tpl.magicpen;
		#endregion
		
		#region	vampire
		_vampire = tpl.vampire;
		#endregion
		
		#region Treat
		_cure = tpl.cure;
		#endregion
		
		#region Miss
		_dodge = tpl.dodge;
		#endregion
		
		#region Skill cost
		_energyCostDec = tpl.energycostdec;
		#endregion

		#region Attack distance
		_attackDistance = tpl.attackdistance;
		#endregion

		#region attack speed
		_attackSpeed = tpl.attackspeed;
		#endregion

		#region move speed
		_moveSpeed = tpl.movespeed;
		#endregion
	}

	/// <summary>
	/// Same as the intelligence set, with strength in place of intelligence in attack: attack 50,
	/// strength 20, agility 10 gives 74.
	/// </summary>
	private void _CalcStrength()
	{
		#region HP
		_maxHealth = tpl.maxhealth + strength * 18;
		#endregion

		#region MP
		_maxEnergy = tpl.maxenergy;
		#endregion

		#region Attack
		_attack = (int)(tpl.attack + strength * 1 + agility * 0.4f);
		#endregion

		#region Magic
		_magic = (int)(tpl.magic + intelligence * 2.4f);
		#endregion

		#region Defense
		_defense = tpl.defense + (agility / 14) + (strength / 7);
		#endregion

		#region Anti Magic
		_antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
		#endregion

		#region Phy crital
		_phyCrit = (int)(tpl.phycrit + agility * 0.4f);
		#endregion

		#region Magic crital
		_magicCrit = tpl.magiccrit;
		#endregion

		#region HP recover
		_hpSpeed = tpl.hpspeed;
		#endregion

		#region Energy recover
		_mpSpeed = tpl.mpspeed;
		#endregion

		#region phycal penetrate
		_phyPen = tpl.phypen;
		#endregion

		#region magic penetrate
		_magicPen = tpl.magicpen;
		#endregion	
		
		#region	vampire
		_vampire = tpl.vampire;
		#endregion
		
		#region Treat
		_cure = tpl.cure;
		#endregion
		
		#region Miss
		_dodge = tpl.dodge;
		#endregion
		
		#region Skill cost
		_energyCostDec = tpl.energycostdec;
		#endregion

		#region Attack distance
		_attackDistance = tpl.attackdistance;
		#endregion

		#region attack speed
		_attackSpeed = tpl.attackspeed;
		#endregion

		#region move speed
		_moveSpeed = tpl.movespeed;
		#endregion
	}

	
	/// <summary>
	/// Looked up through HeroManager on every access using the current gradeIndex, so it needs
	/// dynamicData set; a grade change inside the same object moves tpl without recomputing the
	/// cached stats.
	/// </summary>
	public EquipTplItem tpl
	{
		get
		{
			return HeroManager.instance.GetEquipTpl(_baseEquipID[this.dynamicData.gradeIndex]);
		}
	}
	
	public EquipTplItem nextTpl
	{
		get
		{
			// Null once gradeIndex is the last entry. Grade 0 clamps to gradeIndex 0 and returns
			// entry 0, the same template as tpl; grade 3 (gradeIndex 2) returns entry 3.
			if (dynamicData.gradeIndex + 1 < _baseEquipID.Count)
			{
				if (this.dynamicData.grade == 0)
				{
					return HeroManager.instance.GetEquipTpl(_baseEquipID[0]);
				}
				else
				{
					return HeroManager.instance.GetEquipTpl(_baseEquipID[this.dynamicData.gradeIndex + 1]);
				}
			}
			else
			{
				return null;
			}
		}
		
	}
	
	/// <summary>
	///装备名子
	/// </summary>
	public string name
	{
		get
		{
			return tpl.name;
		}
	}

	/// <summary>
	/// 装备描述
	/// </summary>
	public string desc
	{	
		get
		{	
			return tpl.desc;
		}
	}

	/// <summary>
	/// 装备icon名
	/// </summary>
	public string icon
	{
		get
		{
			return tpl.icon.ToString();
		}
	}

	/// <summary>
	/// 力量
	/// </summary>
	public int strength
	{
		get
		{
			// Without an enabled dynamicData the attribute is 0, checked before tpl is touched.
			if (dynamicData == null || (dynamicData.isEnabled == false))
			{
				return 0;
			}
			// With an enchant level set, the template value is scaled like the cached stats;
			// because _ResetBaseData zeroes _enchLv first, the formulas receive the unscaled
			// value.
			return (_enchLv > 0) ? EnchantingManager.instance.GetNearestInt(tpl.strength, ENCH_BY_LV[_enchLv]) :  tpl.strength;
		}
	}

	/// <summary>
	/// 智力
	/// </summary>
	public int intelligence
	{
		get
		{
			if (dynamicData == null || (dynamicData.isEnabled == false))
			{
				return 0;
			}
		    return  (_enchLv > 0) ? EnchantingManager.instance.GetNearestInt(tpl.intelligence, ENCH_BY_LV[_enchLv]) :  tpl.intelligence;
		}
	}

	/// <summary>
	/// 敏捷
	/// </summary>
	public int agility
	{
		get
		{
			if (dynamicData == null || (dynamicData.isEnabled == false))
			{
				return 0;
			}
		    return  (_enchLv > 0) ? EnchantingManager.instance.GetNearestInt(tpl.agility, ENCH_BY_LV[_enchLv]) :  tpl.agility;
		}
	}

	/// <summary>
	/// 升级需要道具
	/// </summary>
	public List<LvupItem> lvupItems
	{
		get { return tpl.lvupNeedItems; }
	}

	/// <summary>
	/// 下一进阶需要的道具
	/// </summary>
	public List<LvupItem> nextLvupItems
	{
		// Null rather than an empty list when there is no next template.
		get { return nextTpl == null ? null : nextTpl.lvupNeedItems; }
	}

	/// <summary>
	/// 锻炼等级
	/// </summary>
	public int forgingLevel
	{
		get { return tpl.forginglevel;	}
	}

	/// <summary>
	/// 锻炼费用
	/// </summary>
	public int forgingCost
	{
		get { return tpl.forgingcost; }
	}
	
	/// <summary>
	/// 最大生命
	/// </summary>
	public int maxHealth
	{
		get {	return _maxHealth;}
	}
	
	/// <summary>
	/// 最大能量
	/// </summary>
	public int maxEnergy
	{
		get {	return _maxEnergy;}
	}
	
	/// <summary>
	/// 攻击
	/// </summary>
	public int attack
	{
		get {	return _attack;}
	}
	
	/// <summary>
	/// 魔攻
	/// </summary>
	public int magic
	{
		get {	return _magic;}
	}
	
	/// <summary>
	/// 防御
	/// </summary>
	public int defense
	{
		get {	return _defense;}
	}
	
	/// <summary>
	/// 魔防
	/// </summary>
	public int antiMagic
	{
		get {	return _antiMagic;}
	}
	
	/// <summary>
	/// 物理暴击
	/// </summary>
	public int phyCrit
	{
		get {	return _phyCrit;}
	}
	
	/// <summary>
	/// 魔法暴击
	/// </summary>
	public int magicCrit
	{
		get {	return _magicCrit;}
	}
	
	/// <summary>
	/// 生命回复
	/// </summary>
	public int hpSpeed
	{
		get {	return _hpSpeed;}
	}
	
	/// <summary>
	/// 能量回复
	/// </summary>
	public int mpSpeed
	{
		get {	return _mpSpeed;}
	}
	
	/// <summary>
	/// 物理穿透
	/// </summary>
	public int phyPen
	{
		get {	return _phyPen;}
	}
	
	/// <summary>
	/// 魔法穿透
	/// </summary>
	public int magicPen
	{
		get {	return _magicPen;}
	}
	
	/// <summary>
	/// 生命偷取
	/// </summary>
	public int vampire
	{
		get {	return _vampire;}
	}
	
	/// <summary>
	/// 治疗效果
	/// </summary>
	public int cure
	{
		get {	return _cure;}
	}
	
	/// <summary>
	/// 闪避
	/// </summary>
	public int dodge
	{
		get {	return _dodge;}
	}
	
	/// <summary>
	/// 技能消耗
	/// </summary>
	public int energyCostDec
	{
		get {	return _energyCostDec;}
	}
	
	/// <summary>
	/// 攻击距离
	/// </summary>
	public int attackDistance
	{
		get {	return _attackDistance;}
	}
	
	/// <summary>
	/// 攻速
	/// </summary>
	public int attackSpeed
	{
		get {	return _attackSpeed;}
	}
	
	/// <summary>
	/// 移速
	/// </summary>
	public int moveSpeed
	{
		get {	return _moveSpeed;}
	}

	/// <summary>
	/// 装备ID
	/// </summary>
	public List<int> baseEquipID
	{
		get { return _baseEquipID; }
	}

	/// <summary>
	/// 装备类型
	/// </summary>
	public HeroType type
	{
		get { return _type; }
	}
	
	/// <summary>
	/// The type is fixed here and chooses the formula set; baseEquipID starts empty and must be
	/// filled before tpl can be used.
	/// </summary>
	public EquipData(HeroType type)
	{
		_type = type;
	}
	
}
