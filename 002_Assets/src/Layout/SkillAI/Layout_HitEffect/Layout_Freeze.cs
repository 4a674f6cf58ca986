/*
 * Holds hit-effect settings with a lifetime, an effect and a hideObject flag.
 */
using UnityEngine;

public class Layout_Freeze : Layout_HitEffect {
	
	public int baseLifeTime;
	
	public int deltaByLv;
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public bool hideObject;
}
