/*
 * Holds hit-effect settings made of four integers: tplID, star, grade and level.
 */
using UnityEngine;

public class Layout_Summon : Layout_HitEffect {
	
	public int tplID;
	
	public int star;
	
	public int grade;
	
	public int level;
}
