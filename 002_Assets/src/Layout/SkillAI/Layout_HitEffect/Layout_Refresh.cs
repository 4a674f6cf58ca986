/*
 * Subclasses Layout_HitEffect without adding fields and holds only the inherited settings.
 */
using UnityEngine;

public class Layout_Refresh : Layout_HitEffect {
}
