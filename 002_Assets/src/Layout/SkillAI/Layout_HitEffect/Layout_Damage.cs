/*
 * Holds the damage settings inherited by the damage subclasses. The hurt sound can be given both
 * as an AudioClip and as a string.
 */
using UnityEngine;

public class Layout_Damage : Layout_HitEffect {
	
	public bool isMagic;
	
	public int baseAttachAttack;
	
	public int attachAttackByLv;
	
	public int baseModulus;
	
	public int modulusByLv;

	public int killEnergyInc;
	
	public int animationPossible;
	
	public AudioClip hurtSFX;
	
	public string sHurtSFX;
}
