/*
 * Holds a hero in Freeze for time seconds, interrupting its current action and showing fx, without
 * changing animation speed or visibility. An older HeroLocked from the same actor is removed on
 * start. The hero goes back to Idle only when no other HeroLocked remains and it is not dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroLocked : StateEffect
{
	public GameObject fx;
	public float time = 1f;
	private bool isActive = true;
	protected override void _Start ()
	{
		base._Start ();
		List<HeroLocked> effects = GetComponents<HeroLocked>();
		foreach(HeroLocked effect in effects)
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
		mHero.state = Change(HeroState.Freeze);
		if(mHero.mAction != null)
		{
			mHero.mAction.forceQuit = true;
		}
	}
	
	protected override void _Destroy ()
	{
		List<HeroLocked> effects = new List<HeroLocked>(GetComponents<HeroLocked>());
		bool isEffectOver = !effects.Exists(s=> s != this);
		if(isEffectOver && mHero.state != HeroState.Die)
		{
			mHero.state = HeroState.Idle;
		}
		base._Destroy ();
	}
	IEnumerator Wake()
	{
	    yield return WaitForSuperAction.Do(this, time);	
		// Cleared before Destroy so Change stops forcing Freeze while the effect is torn down.
		isActive = false;
		Destroy(this);
	}
	
	public override HeroState Change (HeroState state)
	{
		if(!isActive)
		{
			return state;
		}
		if(state == HeroState.Idle
		|| state == HeroState.Attack
		|| state == HeroState.Move)
		{
			return HeroState.Freeze;
		}
		return state;
	}
}
