/*
 * Holds armor settings that use a base and per-level rate instead of an armor amount.
 */
using UnityEngine;

public class Layout_CreateRateArmor : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject armorFX;
	
	public int baseRate;
	
	public int rateByLv;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
}
