/*
 * Has an empty body, so it keeps only the two Layout_TargetAI fields.
 */
using UnityEngine;

public class Layout_HealthiestTarget : Layout_TargetAI {
}
