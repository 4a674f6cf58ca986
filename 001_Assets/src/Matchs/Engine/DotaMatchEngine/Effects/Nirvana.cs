/*
 * A Frozen variant that, while active, counts enemy attacks on this hero whose damage type matches
 * isMagic. The first maxAttackNum attacks show a miss, and the next one kills the hero and ends
 * the effect: with 2, the third matching hit sets health to 0. If the freeze runs out first,
 * health is set to healthy.
 */
using System.Collections.Generic;

public class Nirvana : Frozen
{
	public bool isMagic;
	public int maxAttackNum;
	public int healthy;
	
	private int _attackNum;
	
	protected override void _Start ()
	{
		base._Start ();
		
		HeroAction.afterAnyAttack += HeroAction_afterAnyAttack;
	}

	void HeroAction_afterAnyAttack (Hero attacker, List<Hero> targets, HeroAction action)
	{
		if(attacker.isRealMine != mHero.isRealMine && targets.Contains(mHero))
		{
			if(action.damageEffect != null && action.damageEffect.isMagic == isMagic)
			{
				_attackNum++;
				if(_attackNum <= maxAttackNum)
				{
					if(!MatchManager.instance.isQuickly)
							MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.Miss, "-1", true));
				}
				else
				{
					mHero.health = 0;
					Destroy(this);
				}
			}
		}
	}
	protected override void _Wake()
	{
		mHero.health = healthy;
		Destroy(this);
	}
	protected override void _Destroy ()
	{
		// afterAnyAttack is static, so the handler must be removed here or it outlives this
		// component.
		HeroAction.afterAnyAttack -= HeroAction_afterAnyAttack;
		base._Destroy ();
	}
}
