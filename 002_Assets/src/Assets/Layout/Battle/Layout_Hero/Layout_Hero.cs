/*
 * Holds serialized per-hero settings with Inspector defaults. The agility, intelligence and
 * strength layouts subclass it and add no fields.
 */
using UnityEngine;

public class Layout_Hero : MonoBehaviour {
	
	public UnityEngine.GameObject hurtFX;
	
	public UnityEngine.GameObject deathFX;
	
	public AudioClip hurtSFX;
	
	public AudioClip deathSFX;
	
	public float[] durations;
	
	public bool isFacingRight = true;
	
	public int damageAnimationPossible = 1000;
	
	public float cMpByDamage = 1f;

}
