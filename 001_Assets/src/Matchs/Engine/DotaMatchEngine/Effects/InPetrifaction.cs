/*
 * Petrifies a hero for time seconds. Idle, Attack and Move become Freeze, the animation stops, and
 * the current action is interrupted. A newer InPetrifaction from the same actor replaces the older
 * one. On removal the hero goes back to Idle at normal animation speed, unless it is dead.
 */
using System.Collections.Generic;
using UnityEngine;

public class InPetrifaction : StateEffect
{
	public GameObject fx;
	/// <summary>
	/// The default HSV is (0, -100, 0), so a tint is applied unless this is set to zero.
	/// </summary>
	public Vector3 HSV = Vector3.down * 100;
	public float time = 1;
	protected override void _Start ()
	{
		base._Start ();
		List<InPetrifaction> effects = GetComponents<InPetrifaction>();
		foreach(InPetrifaction effect in effects)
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
		WaitForSuperAction.Do(this, time, _Wake);
		mHero.state = Change(HeroState.Freeze);
		mHero.SetAnimationTimeScale(0);
		
		if(HSV != Vector3.zero)
		{
			mHero.SetAnimationHSV(HSV);
		}
		
		if(mHero.mAction != null)
		{
			mHero.mAction.forceQuit = true;
		}
	}
	void _Wake()
	{
		Destroy(this);
	}
	public override HeroState Change (HeroState state)
	{
		if(!_isAliving)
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
		if(mHero.state != HeroState.Die)
		{
			mHero.state = HeroState.Idle;
			mHero.ResetAnimationTimeScale();
		}
		if(HSV != Vector3.zero)
		{
			mHero.ResetAnimationHSV();
		}
		base._Destroy ();
	}
}
