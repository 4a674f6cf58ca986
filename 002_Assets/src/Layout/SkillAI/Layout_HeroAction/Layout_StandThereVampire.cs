/*
 * Subclasses Layout_StandThere without adding fields and reuses all of its settings.
 */
using UnityEngine;

public class Layout_StandThereVampire : Layout_StandThere {
}
