/*
 * Roots a hero for time seconds with fx. Change turns only Move into Freeze, so attacks still go
 * through, and no state is set on start. A newer Locked from the same actor replaces the older
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Hero))]
public class Locked : StateEffect
{
	public GameObject fx;
	public float time = 1f;
	int lastHealth;
	protected override void _Start ()
	{
		base._Start ();
		List<Locked> effects = GetComponents<Locked>();
		foreach(Locked effect in effects)
		{
			if(effect != this)
			{
				if(effect.actor == actor)
				{
					Destroy(effect);
				}
			}
		}
		lastHealth = mHero.health;
		AddPersistentFX(fx);
		StartCoroutine(Wake());
	}
	
	IEnumerator Wake()
	{
	    yield return WaitForSuperAction.Do(this, time);	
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
