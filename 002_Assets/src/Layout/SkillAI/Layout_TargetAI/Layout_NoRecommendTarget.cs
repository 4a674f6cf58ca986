/*
 * Derives from Layout_ActionTarget, not Layout_TargetAI, and adds a list of integers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_NoRecommendTarget : Layout_ActionTarget {
	
	public List<int> recommendTarget;
}
