/*
 * Subclasses Layout_Damage without adding fields, so it holds only the inherited damage settings.
 */
using UnityEngine;

public class Layout_LeechDamage : Layout_Damage {
}
