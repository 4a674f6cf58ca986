/*
 * Adds nothing to Layout_Hero and keeps only the settings it inherits.
 */
using UnityEngine;

public class Layout_IntelligenceHero : Layout_Hero {

}
