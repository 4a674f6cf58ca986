/*
 * Adds an order integer and an upper flag to Layout_TargetAI.
 */
using UnityEngine;

public class Layout_HealthBasisTarget : Layout_TargetAI {
	
	public int order;
	
	public bool upper;
}
