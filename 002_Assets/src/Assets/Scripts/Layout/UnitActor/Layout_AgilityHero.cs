/*
 * Subclasses Layout_Hero without adding fields, so it holds only the inherited settings.
 */
using UnityEngine;

public class Layout_AgilityHero : Layout_Hero {
}
