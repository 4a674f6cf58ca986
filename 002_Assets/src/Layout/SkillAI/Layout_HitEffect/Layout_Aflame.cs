/*
 * Holds hit-effect settings with base and per-level damage, an interval, a time, an effect, a
 * colour and a magic flag.
 */
using UnityEngine;

public class Layout_Aflame : Layout_HitEffect {
	
	public int baseDamage;
	
	public int damageByLv;
	
	public int interval;

	public int time;
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public Color color;
	
	public bool isMagic;
}
