/*
 * Extends Layout_StandThere with burn amounts, an animation delay and a HeroAnimation.
 */
using UnityEngine;

public class Layout_StandThereBurn : Layout_StandThere {

	public int baseBurn;
	 
	public int burnByLv;
	
	public int changeAnimationDelay;
	
	public HeroAnimation hitAnimation;
}
