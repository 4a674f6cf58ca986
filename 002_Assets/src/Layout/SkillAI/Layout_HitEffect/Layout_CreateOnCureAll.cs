/*
 * Holds hit-effect settings with a lifetime, an interval, a cure effect and base and per-level
 * cure.
 */
using UnityEngine;

public class Layout_CreateOnCureAll : Layout_HitEffect {
	
	public int lifeTime;
	
	public int interval;
	
	public EffectPos fxPos;
	
	public GameObject cureFX;
	
	public int baseCure;
	
	public int cureByLv;
	
	public int c;
}
