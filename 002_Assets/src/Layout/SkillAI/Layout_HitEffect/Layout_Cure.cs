/*
 * Holds hit-effect settings with base and per-level cure and a LegalTargetType.
 */
using UnityEngine;

public class Layout_Cure : Layout_HitEffect {
	
	public int baseCure;
	
	public int cureByLv;
	
	public int c;
	
	public LegalTargetType legal;
}
