/*
 * Holds hit-effect settings with an effect, base and per-level lifetime, and two damage-disable
 * flags.
 */
using UnityEngine;

public class Layout_DisableAction : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public int baseLifeTime;
	
	public int deltaByLv;

	public bool disablePhyDamage;
	
	public bool disableMagicDamage;
}
