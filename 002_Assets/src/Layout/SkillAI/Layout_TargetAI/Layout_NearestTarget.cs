/*
 * Derives from Layout_TargetAI without declaring any fields itself.
 */
using UnityEngine;

public class Layout_NearestTarget : Layout_TargetAI {

}
