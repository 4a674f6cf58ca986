/*
 * Builds one hero's stats from template tables that HeroManager returns for a template id. The
 * constructor copies the star-indexed growth rows and the grade-indexed base rows into parallel
 * lists, creates six equipment slots and four skill slots, and adds each grade's equipment ids to
 * the matching slot. Derived stats are recomputed only when a different dynamicData object is
 * assigned: _ResetBaseData first works out the three primary attributes, then runs one of three
 * formula sets chosen by the template type. SkillData works the same way: it turns a skill's
 * property-add pair into stats stored scaled by 100. The small classes after it hold per-hero
 * battle records, each a list of per-frame hp and mp values for the two sides.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroData
{
	private HeroDynamicData _dynamicData;
	/// <summary>
	/// Raw template distance; moveDistance scales it by 0.0001, so 25000 reads as 2.5.
	/// </summary>
	private int _moveDistance;
	private HeroTplItem _heroTpl;
	private HeroStarTplItem[] _heroStarTpl;
	private HeroGradeTplItem[] _heroGradeTpl;
	/// <summary>
	/// Growth per star, indexed by dynamicData.starIndex in _ResetBaseData; filled in template
	/// order by _InitHeroProperty.
	/// </summary>
	public List<int> _strengthGrowup = new List<int>();
	public List<int> _intelligenceGrowup = new List<int>();
	public List<int> _agilityGrowup = new List<int>();


	private List<int> _needSoulStone = new List<int>();
	/// <summary>
	/// This list and the other base* lists are indexed by dynamicData.gradeIndex, one entry per
	/// grade template row.
	/// </summary>
	private List<int> _baseStrength = new List<int>();
	private List<int> _baseIntelligence = new List<int>();
	private List<int> _baseAgility = new List<int>();
	private List<int> _baseMaxHealth = new List<int>();
	private List<int> _baseMaxEnergy = new List<int>();
	private List<int> _baseAttack = new List<int>();
	private List<int> _baseMagic = new List<int>();
	private List<int> _baseDefense = new List<int>();
	private List<int> _baseAntiMagic = new List<int>();
	private List<int> _basePhyCrit = new List<int>();
	private List<int> _baseMagicCrit = new List<int>();
	private List<int> _baseHpSpeed = new List<int>();
	private List<int> _baseMpSpeed = new List<int>();
	private List<int> _basePhyPen = new List<int>();
	private List<int> _baseMagicPen = new List<int>();
	private List<int> _baseVampire = new List<int>();
	private List<int> _baseCure = new List<int>();
	private List<int> _baseDodge = new List<int>();
	private List<int> _baseEnergyCostDec = new List<int>();
	private List<int> _baseAttackDistance = new List<int>();
	private List<int> _baseAttackSpeed = new List<int>();
	private List<int> _baseMoveSpeed = new List<int>();
	

	private List<EquipData> _equips = new List<EquipData>();
	private List<SkillData> _skills = new List<SkillData>();

	public HeroData(int tplID)
	{
		// _heroTpl must be assigned before the equipment loop, because the type property used
		// there reads it.
		_heroTpl = HeroManager.instance.GetHeroTplItem(tplID);
		_heroStarTpl = HeroManager.instance.GetHeroStarTplItem(tplID);
		_heroGradeTpl = HeroManager.instance.GetHeroGradeTplItem(tplID);

		for (int i = 0; i < 6; i++)
		{
			_equips.Add(new EquipData(type));
		}

		for (int i = 0; i < 4; i++)
		{
			_skills.Add(new SkillData());
		}

		// Runs after the slot loops, because it appends equipment ids into _equips[0] to
		// _equips[5].
		_InitHeroProperty(tplID);
	}

	/// <summary>
	/// Static, so every HeroData instance returns the same value from defaultHeroAtlas.
	/// </summary>
	static string _defaultHeroAtlas = "3000";
		
	#region 四属性
	/// <summary>
	/// Stats start at 1 and stay there until dynamicData is first assigned and _ResetBaseData runs.
	/// </summary>
	private int _strength = 1;
	private int _intelligence = 1;
	private int _agility = 1;
	#endregion
	
	#region 基础属性
	private int _maxHealth  = 1;
	private int _maxEnergy  = 1;
	private int _attack  = 1;
	private int _magic  = 1;
	private int _defense  = 1;
	private int _antiMagic  = 1;
	private int _phyCrit  = 1;
	private int _magicCrit  = 1;
	private int _hpSpeed  = 1;
	private int _mpSpeed  = 1;
	private int _phyPen  = 1;
	private int _magicPen  = 1;
	private int _vampire  = 1;
	private int _cure  = 1;
	private int _dodge  = 1;
	private int _energyCostDec  = 1;
	private int _attackDistance  = 1;
	private int _attackSpeed  = 1;
	private int _moveSpeed  = 1;
	private int _superActionDistance = 1;
	#endregion

	#region 对外属性
	public HeroDynamicData dynamicData
	{
		get
		{
			return _dynamicData;
		}
		set
		{
			// This compares references. Changing fields on the already-assigned object and
			// assigning it again does not recompute stats; only a different instance does.
			if (_dynamicData != value)
			{
				_dynamicData = value;
				_ResetBaseData();
			}
		}
	}

	/// <summary>
	/// 武将的战斗力
	/// </summary>
	/// <value>The power.</value>
	public int power
	{
		get
		{
			// Each equipment adds grade*20, scaled by 100+20 per enchant level, using integer
			// division. Example: grade 3, enchLv 1 gives 60*120/100 = 72. Every slot's dynamicData
			// is read here.
			int equipPower = 0;
			for (int i = 0; i < equips.Count; i++)
			{			
				equipPower = equipPower + equips[i].dynamicData.grade * 20 * (100 + equips[i].enchLv * 20) / 100;
			}
			
			// Skill levels [3,2,1,0] give 6*4 = 24, plus 80 because slot 2 is above 0, with no 160
			// because slot 3 is 0. Level 10 at star 2 gives (int)(6.5*10*1.5) = 97, and grade 2
			// adds 200, for 401 plus equipment power.
			return (((dynamicData.skillLvs[0] + dynamicData.skillLvs[1] + dynamicData.skillLvs[2] + dynamicData.skillLvs[3]) * 4 + 
			        ((dynamicData.skillLvs[2] > 0)? 80 : 0) + 
			        ((dynamicData.skillLvs[3] > 0)? 160 : 0) + 
			         (int)(6.5 * dynamicData.level * ((dynamicData.star + 1) * 0.5)) + dynamicData.grade * 100) + equipPower);
		}
	}

	/// <summary>
	/// The primary attributes must be set before the switch, because the _Calc methods read them
	/// through the strength, intelligence and agility properties.
	/// </summary>
	private void _ResetBaseData()
	{
		// Multiplies before dividing by 10, so the growth is truncated once. Example: base 20,
		// growup 15, levelIndex 9 gives 20 + 135/10 = 33.
		_strength = baseStrength[dynamicData.gradeIndex] + strengthGrowup[dynamicData.starIndex] * dynamicData.levelIndex / 10;
		_intelligence = baseIntelligence[dynamicData.gradeIndex] + intelligenceGrowup[dynamicData.starIndex] * dynamicData.levelIndex / 10;
		_agility = baseAgility[dynamicData.gradeIndex] + agilityGrowup[dynamicData.starIndex] * dynamicData.levelIndex / 10;
		_moveDistance = baseMoveDistance;
		_superActionDistance = baseSuperActionDistance;

		switch (type)
		{
		case HeroType.StrengthType:
			
			_CalcStrength();
			break;
		case HeroType.IntelligenceType:
			_CalcIntelligence();
			break;
		case HeroType.AgilityType:
			_CalcAgility();
			break;
		// A type outside the three cases leaves the derived stats at their previous values; only
		// the primaries and the distances are updated.
		default:
			break;
		}
	}

	/// <summary>
	/// Star rows fill the growth lists and grade rows fill the base lists in template order, so
	/// list index i matches template row i.
	/// </summary>
	private void _InitHeroProperty(int tplID)
	{
		for (int i = 0; i < _heroStarTpl.Length; i++)
		{	
			_strengthGrowup.Add(_heroStarTpl[i].strengthGrowup);
			_intelligenceGrowup.Add(_heroStarTpl[i].intelligenceGrowup);
			_agilityGrowup.Add(_heroStarTpl[i].agilityGrowup);
			_needSoulStone.Add(_heroStarTpl[i].needSoulStone);
		}

		for (int j = 0; j < _heroGradeTpl.Length; j++)
		{	
			_baseStrength.Add(_heroGradeTpl[j].baseStrength);
			_baseIntelligence.Add(_heroGradeTpl[j].baseIntelligence);
			_baseAgility.Add(_heroGradeTpl[j].baseAgility);
			_baseMaxHealth.Add(_heroGradeTpl[j].baseMaxHealth);
			_baseMaxEnergy.Add(_heroGradeTpl[j].baseMaxEnergy);
			_baseAttack.Add(_heroGradeTpl[j].baseAttack);
			_baseMagic.Add(_heroGradeTpl[j].baseMagic);
			_baseDefense.Add(_heroGradeTpl[j].baseDefense);
			_baseAntiMagic.Add(_heroGradeTpl[j].baseAntiMagic);
			_basePhyCrit.Add(_heroGradeTpl[j].basePhyCrit);
			_baseMagicCrit.Add(_heroGradeTpl[j].baseMagicCrit);
			_baseHpSpeed.Add(_heroGradeTpl[j].baseHpSpeed);
			_baseMpSpeed.Add(_heroGradeTpl[j].baseMpSpeed);
			_basePhyPen.Add(_heroGradeTpl[j].basePhyPen);
			_baseMagicPen.Add(_heroGradeTpl[j].baseMagicPen);
			_baseVampire.Add(_heroGradeTpl[j].baseVampire);
			_baseCure.Add(_heroGradeTpl[j].baseCure);
			_baseDodge.Add(_heroGradeTpl[j].baseDodge);
			_baseEnergyCostDec.Add(_heroGradeTpl[j].baseEnergyCostDec);
			_baseAttackDistance.Add(_heroGradeTpl[j].baseAttackDistance);
			_baseAttackSpeed.Add(_heroGradeTpl[j].baseAttackSpeed);
			_baseMoveSpeed.Add(_heroGradeTpl[j].baseMoveSpeed);

			// Zero ids are skipped, so a slot's baseEquipID list can be shorter than the grade
			// count, and its positions then stop lining up with grade indices.
			if (_heroGradeTpl[j].equip_1 > 0)
			{
				_equips[0].baseEquipID.Add(_heroGradeTpl[j].equip_1);
			}
			if (_heroGradeTpl[j].equip_2 > 0)
			{
				_equips[1].baseEquipID.Add(_heroGradeTpl[j].equip_2);
			}
			if (_heroGradeTpl[j].equip_3 > 0)
			{
				_equips[2].baseEquipID.Add(_heroGradeTpl[j].equip_3);
			}
			if (_heroGradeTpl[j].equip_4 > 0)
			{
				_equips[3].baseEquipID.Add(_heroGradeTpl[j].equip_4);
			}
			if (_heroGradeTpl[j].equip_5 > 0)
			{
				_equips[4].baseEquipID.Add(_heroGradeTpl[j].equip_5);
			}
			if (_heroGradeTpl[j].equip_6 > 0)
			{
				_equips[5].baseEquipID.Add(_heroGradeTpl[j].equip_6);
			}
		}
	}

	/// <summary>
	/// Identical to the other two formula sets except for attack: agility-type heroes get base +
	/// agility*1.4.
	/// </summary>
	private void _CalcAgility()
	{
		_maxHealth = baseMaxHealth[dynamicData.gradeIndex] + strength * 18;
		_maxEnergy = baseMaxEnergy[dynamicData.gradeIndex];
		_attack = (int)(baseAttack[dynamicData.gradeIndex] + agility * 1.4f);
		_magic = (int)(baseMagic[dynamicData.gradeIndex] + intelligence * 2.4f);
		// Integer division truncates each term separately. Example: agility 50 and strength 30 add
		// 50/14 + 30/7 = 3 + 4 = 7.
		_defense = baseDefense[dynamicData.gradeIndex] + agility / 14 + strength / 7;
		_antiMagic = (int)(baseAntiMagic[dynamicData.gradeIndex] + intelligence * 0.1f);
		_phyCrit = (int)(basePhyCrit[dynamicData.gradeIndex] + agility * 0.4f);
		_magicCrit = baseMagicCrit[dynamicData.gradeIndex];
		_hpSpeed = baseHpSpeed[dynamicData.gradeIndex];
		_mpSpeed = baseMpSpeed[dynamicData.gradeIndex];
		_phyPen = basePhyPen[dynamicData.gradeIndex];
		_magicPen = baseMagicPen[dynamicData.gradeIndex];
		_vampire = baseVampire[dynamicData.gradeIndex];
		_cure = baseCure[dynamicData.gradeIndex];
		_dodge = baseDodge[dynamicData.gradeIndex];
		_energyCostDec = baseEnergyCostDec[dynamicData.gradeIndex];
		_attackDistance = baseAttackDistance[dynamicData.gradeIndex];
		_attackSpeed = baseAttackSpeed[dynamicData.gradeIndex];
		_moveSpeed = baseMoveSpeed[dynamicData.gradeIndex];
	}

	private void _CalcIntelligence()
	{
		_maxHealth = baseMaxHealth[dynamicData.gradeIndex] + strength * 18;
		_maxEnergy = baseMaxEnergy[dynamicData.gradeIndex];
		// Intelligence-type attack is base + intelligence + agility*0.4, truncated once after the
		// float sum.
		_attack = (int)(baseAttack[dynamicData.gradeIndex] + intelligence * 1 + agility * 0.4f);
		_magic = (int)(baseMagic[dynamicData.gradeIndex] + intelligence * 2.4f);
		_defense = baseDefense[dynamicData.gradeIndex] + agility / 14 + strength / 7;
		_antiMagic = (int)(baseAntiMagic[dynamicData.gradeIndex] + intelligence * 0.1f);
		_phyCrit = (int)(basePhyCrit[dynamicData.gradeIndex] + agility * 0.4f);
		_magicCrit = baseMagicCrit[dynamicData.gradeIndex];
		_hpSpeed = baseHpSpeed[dynamicData.gradeIndex];
		_mpSpeed = baseMpSpeed[dynamicData.gradeIndex];
		_phyPen = basePhyPen[dynamicData.gradeIndex];
		_magicPen = baseMagicPen[dynamicData.gradeIndex];
		_vampire = baseVampire[dynamicData.gradeIndex];
		_cure = baseCure[dynamicData.gradeIndex];
		_dodge = baseDodge[dynamicData.gradeIndex];
		_energyCostDec = baseEnergyCostDec[dynamicData.gradeIndex];
		_attackDistance = baseAttackDistance[dynamicData.gradeIndex];
		_attackSpeed = baseAttackSpeed[dynamicData.gradeIndex];
		_moveSpeed = baseMoveSpeed[dynamicData.gradeIndex];
	}

	private void _CalcStrength()
	{
		_maxHealth = baseMaxHealth[dynamicData.gradeIndex] + strength * 18;
		_maxEnergy = baseMaxEnergy[dynamicData.gradeIndex];
		// Strength-type attack is base + strength + agility*0.4. Example: base 10, strength 30,
		// agility 50 gives (int)(10+30+20) = 60.
		_attack = (int)(baseAttack[dynamicData.gradeIndex] + strength * 1 + agility * 0.4f);
		_magic = (int)(baseMagic[dynamicData.gradeIndex] + intelligence * 2.4f);
		_defense = baseDefense[dynamicData.gradeIndex] + agility / 14 + strength / 7;
		_antiMagic = (int)(baseAntiMagic[dynamicData.gradeIndex] + intelligence * 0.1f);
		_phyCrit = (int)(basePhyCrit[dynamicData.gradeIndex] + agility * 0.4f);
		_magicCrit = baseMagicCrit[dynamicData.gradeIndex];
		_hpSpeed = baseHpSpeed[dynamicData.gradeIndex];
		_mpSpeed = baseMpSpeed[dynamicData.gradeIndex];
		_phyPen = basePhyPen[dynamicData.gradeIndex];
		_magicPen = baseMagicPen[dynamicData.gradeIndex];
		_vampire = baseVampire[dynamicData.gradeIndex];
		_cure = baseCure[dynamicData.gradeIndex];
		_dodge = baseDodge[dynamicData.gradeIndex];
		_energyCostDec = baseEnergyCostDec[dynamicData.gradeIndex];
		_attackDistance = baseAttackDistance[dynamicData.gradeIndex];
		_attackSpeed = baseAttackSpeed[dynamicData.gradeIndex];
		_moveSpeed = baseMoveSpeed[dynamicData.gradeIndex];
	}

	public int strength
	{
		get
		{
			return _strength;
		}
	}

	public int intelligence
	{
		get
		{
			return _intelligence;
		}
	}

	public int agility
	{
		get
		{
			return _agility;
		}
	}

	public int maxHealth
	{
		get
		{
			return _maxHealth;
		}
	}

	public int maxEnergy
	{
		get
		{
			return _maxEnergy;
		}
	}

	public int attack
	{
		get
		{
			return _attack;
		}
	}

	public int magic
	{
		get
		{
			return _magic;
		}
	}

	public int defense
	{
		get
		{
			return _defense;
		}
	}

	public int antiMagic
	{
		get
		{
			return _antiMagic;
		}
	}

	public int phyCrit
	{
		get
		{
			return _phyCrit;
		}
	}

	public int magicCrit
	{
		get
		{
			return _magicCrit;
		}
	}

	public int hpSpeed
	{
		get
		{
			return _hpSpeed;
		}
	}

	public int mpSpeed
	{
		get
		{
			return _mpSpeed;
		}
	}

	public int phyPen
	{
		get
		{
			return _phyPen;
		}
	}

	public int magicPen
	{
		get
		{
			return _magicPen;
		}
	}

	public int vampire
	{
		get
		{
			return _vampire;
		}
	}

	public int cure
	{
		get
		{
			return _cure;
		}
	}

	public int dodge
	{
		get
		{
			return _dodge;
		}
	}

	public int energyCostDec
	{
		get
		{
			return _energyCostDec;
		}
	}

	public int attackDistance
	{
		get
		{
			return _attackDistance;
		}
	}

	public int attackSpeed
	{
		get
		{
			return _attackSpeed;
		}
	}

	public int moveSpeed
	{
		get
		{
			return _moveSpeed;
		}
	}

	public int superActionDistance
	{
		get
		{
			return _superActionDistance;
		}
	}

	public float moveDistance
	{
		get { return _moveDistance * 0.0001f; }
	}

	public int experienceForShow
	{
		get
		{
			// Shows experience gained within the current level by subtracting the previous
			// threshold. Example: thresholds [100,250], levelIndex 1, exp 180 gives 80. At
			// levelIndex 0 the raw exp is shown.
			return (dynamicData.levelIndex < 1) ? dynamicData.exp : dynamicData.exp - experienceLevel[dynamicData.levelIndex - 1];
		}
	}

	public float lvupProgress
	{
		get
		{
			// Stays 0 when no dynamicData is assigned.
			float progress = 0.0f;
			if (dynamicData != null)
			{
				// At level 1 or below there is no earlier threshold, so progress is exp over the
				// current threshold.
				if (dynamicData.level <= 1)
				{
					progress = (float)(dynamicData.exp) / (float)(experienceLevel[dynamicData.levelIndex]);
				}
				else if (dynamicData.level >= experienceLevel.Count)
				{
					progress = 1.0f;
				}
				else
				{
					// Progress is the fraction of the span between thresholds. Example: [100,250],
					// levelIndex 1, exp 180 gives 80/150 ≈ 0.53.
					progress = (float)(dynamicData.exp - experienceLevel[dynamicData.levelIndex - 1]) /
					           (float)(experienceLevel[dynamicData.levelIndex] - experienceLevel[dynamicData.levelIndex - 1]);
				}
			}
			return progress;
		}
	}

	public string defaultHeroAtlas
	{
		get { return _defaultHeroAtlas; }
	}

	public string name
	{
		get
		{
			return _heroTpl.name;
		}
	}

	public string desc
	{
		get
		{
			return _heroTpl.desc;
		}
	}

	public int queue
	{
		get
		{
			return _heroTpl.queue;
		}
	}

	public int birthSoulStone
	{
		get
		{
			return _heroTpl.birthSoulStone;
		}
	}

	public int baseStar
	{
		get
		{
			return _heroTpl.baseStar;
		}
	}

	public HeroType type
	{
		get
		{
			// The template stores the type as an int, which is cast here; the cast value selects
			// the formula set in _ResetBaseData.
			return (HeroType)_heroTpl.type;
		}
	}

	public int tplID
	{
		get
		{
			return _heroTpl.tplID;
		}
	}

	public string icon
	{
		get
		{
			return _heroTpl.icon.ToString();
		}
    }
    
    public string heroAtlas
    {
        get
        {
            return _heroTpl.heroAtlas.ToString();
        }
    }

	public string faceBookHeroDes
	{
		get
		{
			return _heroTpl.faceBookHeroDes;
		}
	}

	public string faceBookHeroPicUrl
	{
		get
		{
			return _heroTpl.faceBookHeroPicUrl;
		}
	}

	public int soulStoneTplID
	{
		get
		{
			return _heroTpl.soulStoneTplID;
		}
	}

	public int baseMoveDistance
	{
		get
		{
			return _heroTpl.baseMoveDistance;
		}
	}

	public int baseSuperActionDistance
	{
		get
		{
			return _heroTpl.baseSuperActionDistance;
		}
	}

	/// <summary>
	/// The list properties return the live lists, so a caller that edits them changes the values
	/// the next _ResetBaseData uses.
	/// </summary>
	public List<int> strengthGrowup
	{
		get
		{
			return _strengthGrowup;
		}
	}

	public List<int> intelligenceGrowup
	{
		get
		{
			return _intelligenceGrowup;
		}
	}

	public List<int> agilityGrowup
	{
		get
		{
			return _agilityGrowup;
		}
	}

	public List<int> needSoulStone
	{
		get
		{
			return _needSoulStone;
		}
	}

	public List<int> experienceLevel
	{
		get
		{
			// The shared threshold table from HeroManager, not a per-hero copy; it is indexed by
			// levelIndex.
			return HeroManager.instance.heroLvupTplItems;
		}
	}

	public List<int> baseStrength
	{
		get
		{
			return _baseStrength;
		}
	}

	public List<int> baseIntelligence
	{
		get
		{
			return _baseIntelligence;
		}
	}

	public List<int> baseAgility
	{
		get
		{
			return _baseAgility;
		}
	}

	public List<int> baseMaxHealth
	{
		get
		{
			return _baseMaxHealth;
		}
	}

	public List<int> baseMaxEnergy
	{
		get
		{
			return _baseMaxEnergy;
		}
	}

	public List<int> baseAttack
	{
		get
		{
			return _baseAttack;
		}
	}

	public List<int> baseMagic
	{
		get
		{
			return _baseMagic;
		}
	}

	public List<int> baseDefense
	{
		get
		{
			return _baseDefense;
		}
	}

	public List<int> baseAntiMagic
	{
		get
		{
			return _baseAntiMagic;
		}
	}

	public List<int> basePhyCrit
	{
		get
		{
			return _basePhyCrit;
		}
	}

	public List<int> baseMagicCrit
	{
		get
		{
			return _baseMagicCrit;
		}
	}

	public List<int> baseHpSpeed
	{
		get
		{
			return _baseHpSpeed;
		}
	}

	public List<int> baseMpSpeed
	{
		get
		{
			return _baseMpSpeed;
		}
	}

	public List<int> basePhyPen
	{
		get
		{
			return _basePhyPen;
		}
	}

	public List<int> baseMagicPen
	{
		get
		{
			return _baseMagicPen;
		}
	}

	public List<int> baseVampire
	{
		get
		{
			return _baseVampire;
		}
	}

	public List<int> baseCure
	{
		get
		{
			return _baseCure;
		}
	}

	public List<int> baseDodge
	{
		get
		{
			return _baseDodge;
		}
	}

	public List<int> baseEnergyCostDec
	{
		get
		{
			return _baseEnergyCostDec;
		}
	}

	public List<int> baseAttackDistance
	{
		get
		{
			return _baseAttackDistance;
		}
	}

	public List<int> baseAttackSpeed
	{
		get
		{
			return _baseAttackSpeed;
		}
	}

	public List<int> baseMoveSpeed
	{
		get
		{
			return _baseMoveSpeed;
		}
	}

	public List<EquipData> equips
	{
		get
		{
			return _equips;
		}
	}

	public List<SkillData> skills
	{
		get
		{
			return _skills;
		}
	}
	#endregion
}

/// <summary>
/// Holds the stat bonus one skill grants at its level. Values are kept scaled by 100 and divided on
/// read.
/// </summary>
public class SkillData
{
	public SkillData()
	{

	}

	private SkillDynamicData _dynamicData;

	#region 技能属性
	private int _strength;
	private int _intelligence;
	private int _agility;
	private int _maxhealth;
	private int _attack;
	private int _magic;
	private int _defense;
	private int _anti_magic;
	private int _phy_crit;
	private int _magic_crit;
	private int _hpspeed;
	private int _mpspeed;
	private int _phy_pen;
	private int _magic_pen;
	private int _vampire;
	private int _cure;
	private int _dodge;
	private int _energy_cost_dec;
	#endregion

	public SkillDynamicData dynamicData
	{
		get
		{
			return _dynamicData;
		}
		set
		{
			if (_dynamicData != value)
			{
				_dynamicData = value;
				_ResetBaseData();
			}
		}
	}

	/// <summary>
	/// Looked up again on every access from heroID and position, so dynamicData must be set before
	/// any template-backed property is read.
	/// </summary>
	public SkillTplItem tpl
	{
		get
		{
			return HeroManager.instance.GetSkillTpl(_dynamicData.heroID, _dynamicData.position);
		}
	}

	public string name
	{
		get
		{
			return tpl.name;
		}
	}

	public string desc
	{
		get
		{
			return tpl.desc;
		}
	}

	public string icon
	{
		get
		{
			return tpl.icon.ToString();
		}
	}

	public int costOfUpSkill
	{
		get
		{
			// Linear in level. Example: base 100, 20 per level, level 3 gives 160.
			return tpl.base_lvup_coin + tpl.coin_bylv * _dynamicData.level;
		}
	}

	public string detailDesc
	{
		get
		{
			return tpl.ReturnDetailDesc(_dynamicData.level);
		}
	}

	public string hurt
	{
		get
		{
			return tpl.hurt;
		}
	}

	public string[] skill_property_add
	{
		get
		{
			return tpl.ReturnSkillPropertyAdd(_dynamicData.level);
		}
	}

	public int strength
	{
		get
		{
			// The stored value is scaled by 100 and truncated toward zero on read, so 250 reads as
			// 2.
			return (int)(_strength * 0.01f);
		}
	}

	public int intelligence
	{
		get
		{
			return (int)(_intelligence * 0.01f);
		}
	}

	public int agility
	{
		get
		{
			return (int)(_agility * 0.01f);
		}
	}

	public int maxhealth
	{
		get
		{
			return (int)(_maxhealth * 0.01f);
		}
	}

	public int attack
	{
		get
		{
			return (int)(_attack * 0.01f);
		}
	}

	public int magic
	{
		get
		{
			return (int)(_magic * 0.01f);
		}
	}

	public int defense
	{
		get
		{
			return (int)(_defense * 0.01f);
		}
	}

	public int anti_magic
	{
		get
		{
			return (int)(_anti_magic * 0.01f);
		}
	}

	public int phy_crit
	{
		get
		{
			return (int)(_phy_crit * 0.01f);
		}
	}

	public int magic_crit
	{
		get
		{
			return (int)(_magic_crit * 0.01f);
		}
	}

	public int hpspeed
	{
		get
		{
			return (int)(_hpspeed * 0.01f);
		}
	}

	public int mpspeed
	{
		get
		{
			return (int)(_mpspeed * 0.01f);
		}
	}

	public int phy_pen
	{
		get
		{
			return (int)(_phy_pen * 0.01f);
		}
	}

	public int magic_pen
	{
		get
		{
			return (int)(_magic_pen * 0.01f);
		}
	}

	public int vampire
	{
		get
		{
			return (int)(_vampire * 0.01f);
		}
	}

	public int cure
	{
		get
		{
			return (int)(_cure * 0.01f);
		}
	}

	public int dodge
	{
		get
		{
			return (int)(_dodge * 0.01f);
		}
	}

	public int energy_cost_dec
	{
		get
		{
			return (int)(_energy_cost_dec * 0.01f);
		}
	}

	/// <summary>
	/// Element 0 is a numeric property code and element 1 its value; the switch writes that value
	/// into the one matching field.
	/// </summary>
	private void _ResetBaseData()
	{
		string[] strArray = skill_property_add;
		// An empty code leaves every field unchanged. Fields are never cleared, so values from an
		// earlier level's code persist when the code changes.
		if (!string.IsNullOrEmpty(strArray[0]))
		{
			// int.Parse throws on non-numeric text and has no fallback here.
			switch (int.Parse(strArray[0]))
			{
			case 5:
				_agility = int.Parse(strArray[1]);
				break;
			case 10:
				_anti_magic = int.Parse(strArray[1]);
				break;
			case 7:
				_attack = int.Parse(strArray[1]);
				break;
			case 18:
				_cure = int.Parse(strArray[1]);
				break;
			case 9:
				_defense = int.Parse(strArray[1]);
				break;
			case 19:
				_dodge = int.Parse(strArray[1]);
				break;
			case 20:
				_energy_cost_dec = int.Parse(strArray[1]);
				break;
			case 13:
				_hpspeed = int.Parse(strArray[1]);
				break;
			case 4:
				_intelligence = int.Parse(strArray[1]);
				break;
			case 8:
				_magic = int.Parse(strArray[1]);
				break;
			case 12:
				_magic_crit = int.Parse(strArray[1]);
				break;
			case 16:
				_magic_pen = int.Parse(strArray[1]);
				break;
			case 6:
				_maxhealth = int.Parse(strArray[1]);
				break;
			case 14:
				_mpspeed = int.Parse(strArray[1]);
				break;
			case 11:
				_phy_crit = int.Parse(strArray[1]);
				break;
			case 15:
				_phy_pen = int.Parse(strArray[1]);
				break;
			case 3:
				_strength = int.Parse(strArray[1]);
				break;
			case 17:
				_vampire = int.Parse(strArray[1]);
				break;
			default:
				break;
			}
			// When any primary attribute is nonzero, the six combat stats are rederived from the
			// primaries and overwrite a value the switch may have just set directly.
			if (_agility != 0 || _intelligence != 0 || _strength != 0)
			{
				// The formula set is chosen by the owning hero's type, found through HeroManager
				// from heroID.
				switch (HeroManager.instance.GetAllHeroByPetid(_dynamicData.heroID).type)
				{
				case HeroType.AgilityType:
					_CalcAgility();
					break;
				case HeroType.IntelligenceType:
					_CalcIntelligence();
					break;
				case HeroType.StrengthType:
					_CalcStrength();
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same coefficients as HeroData but with no base values, applied to the scaled figures.
	/// Example: _strength 500 gives _maxhealth 9000, read back as 90, and _defense 500/7 = 71, read
	/// back as 0.
	/// </summary>
	private void _CalcStrength()
	{
		_maxhealth = _strength * 18;
		_attack = (int)(_strength * 1 + _agility * 0.4f);
		_magic = (int)(_intelligence * 2.4f);
		_defense = _agility / 14 + _strength / 7;
		_anti_magic = (int)(_intelligence * 0.1f);
		_phy_crit = (int)(_agility * 0.4f);
	}

	private void _CalcIntelligence()
	{
		_maxhealth = _strength * 18;
		_attack = (int)(_intelligence * 1 + _agility * 0.4f);
		_magic = (int)(_intelligence * 2.4f);
		_defense = _agility / 14 + _strength / 7;
		_anti_magic = (int)(_intelligence * 0.1f);
		_phy_crit = (int)(_agility * 0.4f);
	}

	private void _CalcAgility()
	{
		_maxhealth = _strength * 18;
		// Agility-type attack is agility*1.4 alone, matching HeroData._CalcAgility without its
		// base term.
		_attack = (int)(_agility * 1.4f);
		_magic = (int)(_intelligence * 2.4f);
		_defense = _agility / 14 + _strength / 7;
		_anti_magic = (int)(_intelligence * 0.1f);
		_phy_crit = (int)(_agility * 0.4f);
	}
}

/// <summary>
/// heroID and position pick the skill template; level drives the cost and the property-add string.
/// </summary>
public class SkillDynamicData
{
	public int heroID;
	public int position;
	public int level;
}

public class HeroDotaDynamicData
{
	public bool isMine;

	public int dropCoin;
	public int dropCount;
}

public class HeroDrop
{
	public int coin;
	public int dropCount;
}

public class SpecialData
{
	/// <summary>
	/// Per-hero record with fixed arrays: starting hp and mp plus a sequence of frame snapshots.
	/// </summary>
	public class Single
	{
		public int tplID;
		public byte star;
		public byte grade;
		public short level;
		public int beginHp;
		public short beginMp;
		public FrameDataProcess[] frameData;
	}
	
	public int frame;
	public short time;
	public Single[] mine;
	public Single[] opp;
}

public class SpecialDataProcess
{
	/// <summary>
	/// Same shape as SpecialData.Single, but with a list so frames can be appended while recording.
	/// </summary>
	public class SingleProcess
	{
		public int tplID;
		public byte star;
		public byte grade;
		public short level;
		public int beginHp;
		public short beginMp;
		public List<FrameDataProcess> frameData = new List<FrameDataProcess>();
	}
	
	public int frame;
	/// <summary>
	/// Starts with the whole seconds since app start, truncated by the cast to short.
	/// </summary>
	public short time = (short)Time.realtimeSinceStartup;
	public List<SingleProcess> mine = new List<SingleProcess>();
	public List<SingleProcess> opp = new List<SingleProcess>();
}

/// <summary>
/// One snapshot of a hero's hp and mp at a given frame.
/// </summary>
public class FrameDataProcess
{
	public int frame;
	public int hp;
	public short mp;
}
