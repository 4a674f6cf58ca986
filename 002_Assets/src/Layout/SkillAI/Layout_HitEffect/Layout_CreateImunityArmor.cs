/*
 * Holds hit-effect settings with isMagic, isPhy and isNoDuration flags and an ImunityTypeExt
 * array. Layout_SpawnImunityArmor declares the same fields.
 */
using UnityEngine;

public class Layout_CreateImunityArmor : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject fx;

	public int baseLifeTime;
	
	public int lifeTimeByLv;

	public bool isMagic;
	
	public bool isPhy;
	
	public bool isNoDuration;

	public ImunityTypeExt[] extImunity;
}
