/*
 * Holds hit-effect settings with an effect, base and per-level values, and imprison, hide and
 * must-success flags.
 */
using UnityEngine;

public class Layout_Exile : Layout_HitEffect {

	public bool isImprison;
	
	public EffectPos fxPos;

	public GameObject fx;
	
	public int baseValue;
	
	public int deltaByLv;

	public bool hideObject;
	
	public bool mustSuccess;
}
