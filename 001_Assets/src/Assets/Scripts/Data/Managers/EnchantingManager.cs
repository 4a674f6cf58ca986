/*
 * Looks up enchanting templates by equipment grade, caching each lookup, and turns accumulated
 * enchanting experience into a level. Init or Clear must run before the first lookup because both
 * create the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Basic.Managers;

public class EnchantingManager : IManager
{
	public const int MAX_ENCHANTING_LEVEL = 5;
	public const float INCREACE_COEFFICIENT = 0.2f;


    private Dictionary<int, EnchantingTplItem> _enchantingDic;

	private static EnchantingManager _instance = new EnchantingManager();
	public static EnchantingManager instance { get { return _instance; } }

	//--------------------------------------
    // Public methods
    //--------------------------------------
	public void Init() {
		_enchantingDic = new Dictionary<int, EnchantingTplItem> ();
   	}

	public void Clear() {
		_enchantingDic = new Dictionary<int, EnchantingTplItem> ();
	}

	/// <summary>
	/// The first request for a grade scans TPLManager's templates and caches the match; a grade
	/// with no template caches null, which callers then receive.
	/// </summary>
	public EnchantingTplItem GetEnchantingTpl(int grade) {
		if (!_enchantingDic.ContainsKey (grade)) {
			_enchantingDic.Add (grade, Array.Find (TPLManager.instance.enchantingTplItems, delegate(EnchantingTplItem item) {
				return item.equip_grade == grade;}));
		}
		return _enchantingDic[grade];
	}

	/// <summary>
	/// 获取强化等级
	/// </summary>
	/// <returns>The enchanting level.</returns>
	/// <param name="exp">Exp.</param>
	public int GetEnchantingLevel(int exp, int grade) {
		int[] needExpArray = GetEnchantingTpl(grade).GetNeedEnchantingExp();
		int level = 0;
		int needExp = 0;
		for (int i = 0; i < needExpArray.Length; i++) {
			if (needExpArray[i] == 0) {
				break;
			}
			needExp += needExpArray[i];
			if (exp >= needExp) {
				level ++;
			} else {
				break;
			}
		}
		return level;
	}

	public int GetCurrentLevelMaxChantingExp(int grade, int level) {
		return GetEnchantingTpl (grade).GetNeedEnchantingExp () [level];
	}
	
	public int GetNearestInt(int count, float rate) {
		if (count == 0) {
			return 0;
		}
		// Integer form of rounding count × rate / 100 up for a positive product. Example: count
		// 50, rate 20 gives (int)999 / 100 + 1 = 10.
		return (int)(count * rate - 1) / 100 + 1;
	}
}
