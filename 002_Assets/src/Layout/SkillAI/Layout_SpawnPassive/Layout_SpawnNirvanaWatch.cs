/*
 * Holds passive settings with count, attack number, lifetime, base and per-level healty values, an
 * effect and two flags.
 */
using UnityEngine;

public class Layout_SpawnNirvanaWatch : Layout_SpawnPassiveAbility {
	
	public bool isMagic;
	
	public int maxCount;

	public int maxAttackNum;
	
	public int lifeTime;
	
	public int baseHealty;
	
	public int deltaHealtyByLv;
	
	public GameObject fx;
	
	public bool hideObject;
}
