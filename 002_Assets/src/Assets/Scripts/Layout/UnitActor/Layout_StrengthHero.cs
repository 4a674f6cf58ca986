/*
 * Derives from Layout_Hero with an empty body, so it keeps the inherited fields alone.
 */
using UnityEngine;

public class Layout_StrengthHero : Layout_Hero {
}
