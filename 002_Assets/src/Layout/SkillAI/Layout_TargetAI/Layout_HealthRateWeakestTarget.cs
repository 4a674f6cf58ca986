/*
 * Derives from Layout_TargetAI and declares no fields of its own.
 */
using UnityEngine;

public class Layout_HealthRateWeakestTarget : Layout_TargetAI {
}
