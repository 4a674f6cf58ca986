/*
 * Holds hit-effect settings with base and per-level counts and a LegalTargetType.
 */
using UnityEngine;

public class Layout_CureOrHurt : Layout_HitEffect
{
	public int baseCount;
	
	public int increaceByLv;
	
	public int c;
	
	public LegalTargetType legal;
}
