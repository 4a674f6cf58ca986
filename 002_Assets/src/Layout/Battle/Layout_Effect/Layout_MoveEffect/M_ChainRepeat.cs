/*
 * Adds an EffectPos value and a LineRenderer reference to the M_MoveEffect base.
 */
using UnityEngine;

public class M_ChainRepeat : M_MoveEffect {
	
	public EffectPos fxPos;
	
	public LineRenderer lineRenderer;
}
