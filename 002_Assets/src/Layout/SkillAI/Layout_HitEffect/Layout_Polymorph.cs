/*
 * Holds hit-effect settings with a SkeletonDataAsset, lifetime values and an effect with its
 * position.
 */
using UnityEngine;

public class Layout_Polymorph : Layout_HitEffect {
	
	public SkeletonDataAsset sheepAnimation;

	public int baseLiftTime;
	
	public int deltaByLv;
	
	public GameObject fx;

	public EffectPos fxPos;
}
