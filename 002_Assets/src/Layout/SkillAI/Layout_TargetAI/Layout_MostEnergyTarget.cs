/*
 * Subclasses Layout_TargetAI with nothing added to its two fields.
 */
using UnityEngine;

public class Layout_MostEnergyTarget : Layout_TargetAI  {

}
