/*
 * Allows an action only while some enemy's health percentage is below healthPercentage, or above
 * it when isLowerDo is false.
 */
using UnityEngine;

public class SuperActionByTargetHealthAI : ActionAIExtension 
{
	public int healthPercentage = 0;
	public bool isLowerDo = true;
	
	public override bool CanExcute(HeroAction action)
	{
		int multiple = isLowerDo ? 1 : -1;
		return base.CanExcute(action) && Hero.allHeros.Exists(delegate(Hero h) {
			// With a threshold of 30, an enemy at 20% gives (20 − 30) × 1 = −10 and passes; at
			// exactly 30% the check fails in both modes.
			return h.teamID != mHero.teamID && (h.health*100/h.maxHealth-healthPercentage) * multiple < 0;
		});
	}
}
