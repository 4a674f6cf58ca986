/*
 * Silences a hero for lifeTime seconds with fx. The current action is interrupted only if it can
 * be silenced, and Change turns Move into Freeze. A newer Silenced from the same actor replaces
 * the older one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Hero))]
public class Silenced : StateEffect
{
	public GameObject fx;
	public float lifeTime = 2f;
	protected override void _Start ()
	{
		base._Start ();
		List<Silenced> effects = GetComponents<Silenced>();
		foreach(Silenced effect in effects)
		{
			if(effect != this)
			{
				if(effect.actor == actor)
				{
					Destroy(effect);
				}
			}
		}
		AddPersistentFX(fx);
		StartCoroutine(Wake());
		if(mHero.mAction != null
		&& mHero.mAction.canBeSilended)
		{
			mHero.mAction.forceQuit = true;
		}
	}
	
	IEnumerator Wake()
	{
	    yield return WaitForSuperAction.Do(this, lifeTime);	
		Destroy(this);
	}

	public override HeroState Change (HeroState state)
	{
		if(state == HeroState.Move)
		{
			return HeroState.Freeze;
		}
		return state;
	}
}
