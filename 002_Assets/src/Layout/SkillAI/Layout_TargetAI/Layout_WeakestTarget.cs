/*
 * Subclasses Layout_TargetAI without adding fields, so its only settings are inherited.
 */
using UnityEngine;

public class Layout_WeakestTarget : Layout_TargetAI {

}
