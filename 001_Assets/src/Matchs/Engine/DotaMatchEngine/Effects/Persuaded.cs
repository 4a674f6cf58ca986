/*
 * Shows fx on a hero for lifeTime seconds and interrupts the current action only if that action
 * can be silenced; Change leaves every state unchanged. A newer Persuaded from the same actor
 * replaces the older one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Hero))]
public class Persuaded : StateEffect
{
	public GameObject fx;
	public float lifeTime = 2f;
	private bool isActive = true;
	protected override void _Start ()
	{
		base._Start ();
		List<Persuaded> effects = GetComponents<Persuaded>();
		foreach(Persuaded effect in effects)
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
		isActive = false;
		Destroy(this);
	}
	
	public override HeroState Change (HeroState state)
	{
		return state;
	}
}
