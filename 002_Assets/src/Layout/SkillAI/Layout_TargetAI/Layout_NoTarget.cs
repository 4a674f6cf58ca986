/*
 * Subclasses Layout_TargetAI with an empty body and inherited fields only.
 */
using UnityEngine;

public class Layout_NoTarget : Layout_TargetAI {
}
