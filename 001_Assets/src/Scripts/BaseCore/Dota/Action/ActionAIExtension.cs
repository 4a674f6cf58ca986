/*
 * Base filter for AI action choice: every action passes, except a super action while the hero's
 * energy is below its maximum.
 */
using UnityEngine;

public class ActionAIExtension : MatchBehavior 
{
	private Hero _mHero;
	protected Hero mHero
	{
		get
		{
			if(_mHero == null)
			{
				_mHero = GetComponent<Hero>();
			}
			return _mHero;
		}
	}

	public virtual bool CanExcute(HeroAction action)
	{
		if(action.isSuperAction && mHero.energy <mHero.maxEnergy)
		{
			return false;
		}
		return true;
	}
	
	protected override void _Destroy()
	{
		_mHero = null;
	}
}
