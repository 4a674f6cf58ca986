/*
 * Transforms a hero for lifeTime seconds. The skeleton is swapped for PolymorphedAnimation, Idle,
 * Attack and Move become Freeze, and the current action is interrupted. A newer Polymorphed from
 * the same actor replaces the older one. On removal the original skeleton is restored, and the
 * hero goes back to Idle if it is alive and no other Polymorphed remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Polymorphed : StateEffect
{
	public GameObject fx;
	public float lifeTime;
	private bool isActive = true;
	public SkeletonDataAsset PolymorphedAnimation;
	
	protected override void _Start ()
	{
		base._Start ();
		List<Polymorphed> effects = GetComponents<Polymorphed>();
		foreach(Polymorphed effect in effects)
		{
			if(effect != this)
			{
				if(effect.actor == actor)
				{
					Destroy(effect);
				}
			}
		}
		StartCoroutine(Wake());
		mHero.state = Change(HeroState.Freeze);
		mHero.SetAnimationSkeleton(PolymorphedAnimation);
		
		if(mHero.mAction != null)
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
	
	protected override void _Destroy ()
	{
		_isAliving = false;
		List<Polymorphed> effects = new List<Polymorphed>(GetComponents<Polymorphed>());
		// Checks for other Polymorphed components so the hero is not set to Idle while another one
		// still holds it.
		bool isEffectOver = !effects.Exists(s=> s != this);
		if(isEffectOver && mHero.state != HeroState.Die)
		{
			mHero.state = HeroState.Idle;
		}
		mHero.ResetAnimationSkeleton();
		base._Destroy ();
	}
}
