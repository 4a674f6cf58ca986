/*
 * Adds a LineRenderer reference and two flags that default to true to M_MoveEffect.
 */
using UnityEngine;

public class M_ChainHome : M_MoveEffect {
	
	public LineRenderer lineRenderer;
	
	public bool hideOwner = true;
	
	public bool isInvincible = true;
}
