/*
 * Holds hit-effect settings with an effect, a colour, a lifetime and base and per-level magic
 * damage rate.
 */
using UnityEngine;

public class Layout_Senescent : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public Color color;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
	
	public int baseMagicDamageRate;
	
	public int magicDamageRateByLv;
}
