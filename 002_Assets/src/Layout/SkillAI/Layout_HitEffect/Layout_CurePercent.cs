/*
 * Holds hit-effect settings with one percent integer and a LegalTargetType.
 */
using UnityEngine;

public class Layout_CurePercent : Layout_HitEffect {
	
	public int percent;
	
	public LegalTargetType legal;
}
