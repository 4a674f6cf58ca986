/*
 * Freezes a hero for lifeTime seconds. Idle, Attack and Move become Freeze, the animation time
 * scale drops to zero, and the current action is interrupted; an HSV tint, fx and hiding are
 * optional. A newer Frozen from the same actor replaces the older one. When the time runs out, the
 * virtual _Wake runs, which subclasses can override.
 */
using System.Collections.Generic;
using UnityEngine;

public class Frozen : StateEffect
{
	public GameObject fx;
	public bool hideObject;
	public float lifeTime = 2f;
	public Vector3 HSV = Vector3.zero;
	protected override void _Start ()
	{
		base._Start ();
		List<Frozen> effects = GetComponents<Frozen>();
		foreach(Frozen effect in effects)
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
		WaitForSuperAction.Do(this, lifeTime, _Wake);
		mHero.state = Change(HeroState.Freeze);
		mHero.SetAnimationTimeScale(0);
		
		// A zero HSV means no tint; _Destroy uses the same test to decide whether to reset the
		// colour.
		if(HSV != Vector3.zero)
		{
			mHero.SetAnimationHSV(HSV);
		}
		
		if(mHero.mAction != null)
		{
			mHero.mAction.forceQuit = true;
		}
		if(hideObject)
		{
			mHero.SetAnimationActive(false);
		}
	}
	protected virtual void _Wake()
	{
		Destroy(this);
	}
	public override HeroState Change (HeroState state)
	{
		if(!isAlive)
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
		if(HSV != Vector3.zero)
		{
			mHero.ResetAnimationColor();
		}
		// A dead hero keeps its Die state and is not shown again or reset.
		if(mHero.state != HeroState.Die)
		{
			if(hideObject)
			{
				mHero.SetAnimationActive(true);
			}
			mHero.state = HeroState.Idle;
			mHero.ResetAnimationTimeScale();
		}
		base._Destroy ();
	}
}
