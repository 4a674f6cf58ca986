/*
 * Extends M_MoveEffect with a single LineRenderer reference set in the Inspector.
 */
using UnityEngine;

public class M_Chain : M_MoveEffect {
	
	public LineRenderer lineRenderer;
}
