/*
 * Exiles a hero for lifeTime seconds. While it is active, Idle, Attack and Move become Exiled, the
 * current action is interrupted, fx is shown, and the hero's animation can be hidden. A newer
 * Exiled from the same actor replaces the older one. Only when the last Exiled is removed does the
 * hero reappear and go back to Idle, unless it is dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Hero))]
public class Exiled : StateEffect
{
	public GameObject fx;
	public float lifeTime = 2f;
	public bool hideObject=true;
	private bool isActive = true;
	
	protected override void _Start ()
	{
		base._Start ();
		List<Exiled> effects = GetComponents<Exiled>();
		foreach(Exiled effect in effects)
		{
			if(effect != this)
			{
				if(effect.actor == actor)
				{
					Destroy(effect);
				}
			}
		}
		
		mHero.state = Change(HeroState.Exiled);
		if(mHero.mAction != null)
		{
			mHero.mAction.forceQuit = true;
		}
		AddPersistentFX(fx);
		if(hideObject)
		{
			mHero.SetAnimationActive(false);
		}
		StartCoroutine(Wake());
	}
	IEnumerator Wake()
	{
	    yield return WaitForSuperAction.Do(this, lifeTime);	
		// Cleared before Destroy so that Change passes states through unchanged during teardown.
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
			return HeroState.Exiled;
		}
		return state;
	}
	protected override void _Destroy ()
	{
		List<Exiled> effects = new List<Exiled>(GetComponents<Exiled>());
		// True when no other Exiled is left, so overlapping exiles from different actors keep the
		// hero exiled.
		bool isEffectOver = !effects.Exists(s=> s != this);
		if(isEffectOver && mHero.state != HeroState.Die)
		{
			if(hideObject)
			{
				mHero.SetAnimationActive(true);
			}
			mHero.state = HeroState.Idle;
		}
		base._Destroy ();
	}
}
