/*
 * Holds hit-effect settings with separate slow and main effects and positions, lifetimes, a
 * Vector3 HSV and a hideObject flag.
 */
using UnityEngine;

public class Layout_FreezeSlowly : Layout_HitEffect {
	
	public EffectPos slowFXPos;
	
	public GameObject slowFX;
	
	public int slowTime;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public Vector3 HSV;
	
	public bool hideObject;
}
