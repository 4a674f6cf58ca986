/*
 * Holds armor settings like Layout_CreateArmor's, plus an explosion effect, a float distance and
 * base and per-level hurt. It has no die-trigger flag.
 */
using UnityEngine;

public class Layout_CreateExplosionArmor : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject armorFX;
	
	public GameObject explosionFX;
	
	public float explosionDistance;
	
	public int baseArmor;
	
	public int armorByLv;
	
	public int baseHurt;
	
	public int hurtByLv;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
}
