/*
 * Holds hit-effect settings with base and per-level hurt and a LegalTargetType.
 */
using UnityEngine;

public class Layout_Hurt : Layout_HitEffect {
	
	public int baseHurt;
	
	public int hurtByLv;
	
	public LegalTargetType legal;
}
