/*
 * Holds a hero's per-instance progress (template ID, grade, star, level, skill and equipment
 * levels) plus extra combat values, and turns the per-slot equipment arrays into EquipDynamicData
 * objects. The index properties clamp the one-based counters into fixed zero-based ranges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum HeroType
{
	Srength = 1,
	Intelligence = 2,
	Agility = 3,
	/// <summary>
	/// The extra names are aliases of the three values, so they compare equal to them.
	/// </summary>
	Strength = Srength, StrengthType = Srength, IntelligenceType = Intelligence, AgilityType = Agility, Power = Srength, HERO_TYPE_STR = Srength, HERO_TYPE_INT = Intelligence, HERO_TYPE_AGILE = Agility, Common = Srength, Supreme = Intelligence, Major = Agility,
}

//动态数据
[System.Serializable]
public class HeroDynamicData
{
	private OtherDotaData _other;
	public class OtherDotaData
	{
		public int mp;
		public int hurtOther;
		public int teamID;
		public int hp = -1;
		public int maxHp = -1;
	}
	
	/// <summary>
	/// Applies only to id; the fields after it are still serialized.
	/// </summary>
	[System.NonSerialized]
    public short				id;
    public bool 				isBoss;
    public int 					tplID		= 2001;
    public int 					grade		= 1;
    public int 					star		= 1;
    public int 					level		= 1;	
	private long _ownerID;
	private int _exp;
    public int[] 				skillLvs	= { 1, 1, 1, 1 };
    public int[] 				equipGrades	= new int[6];
    [System.NonSerialized]
    public int[] 				equipEnchs	= new int[6];
	
	public HeroDynamicData()
	{
	}
	
	public OtherDotaData other
	{
		set { _other = value;}
		get {return _other;}
	}
	//操作者，如果不是本人而是别人，则为对方ＩＤ
	public long ownerID
	{
		set { _ownerID = value;}
		get {return _ownerID;}
	}
	//当前经验
	public int exp
	{
		set { _exp = value;}
		get {return _exp;}
	}
	#region dative function
	[System.Serializable]
	public class AddDotaData
	{
		public int addAttack;
		public int addMagic;
		public int addDefense;
		public int addAntiMagic;
		public int addMaxHealth;
		public int addAttackSpeed;
	}
	
	[System.Serializable]
	public class ChangeDotaData
	{
		public int energy;
	}
	
	public AddDotaData addData = new AddDotaData();
	public ChangeDotaData changeProperty = new ChangeDotaData();

	#endregion
	
	public int gradeIndex
	{
		// Clamped to 0..9: grade 0 or less gives 0, grade 12 gives 9; starIndex and levelIndex
		// clamp the same way to 0..4 and 0..79.
		get { return Mathf.Clamp(grade - 1, 0, 9);}
	}
	
	public int starIndex
	{
		get { return Mathf.Clamp(star - 1, 0, 4);}
	}
	
	public int levelIndex
	{
		get { return Mathf.Clamp(level - 1, 0, 79);}
	}
	
	/// <summary>
	/// Builds one entry per slot of equipGrades, with a one-based position and the grade and
	/// enchant experience at the same index; equipEnchs must be at least as long.
	/// </summary>
	public List<EquipDynamicData> BuildEquipDynamicData(HeroData heroData)
	{
		List<EquipDynamicData> list = new List<EquipDynamicData>();
		for (int i = 0; i < equipGrades.Length; i++)
		{
			EquipDynamicData item = new EquipDynamicData();
			item.hero = heroData;
			item.position = i + 1;
			item.grade = equipGrades[i];
			item.enchantExp = equipEnchs[i];
			list.Add(item);
		}
		return list;
	}
	
}
