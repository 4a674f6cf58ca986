/*
 * For lifeTime seconds, the hero becomes immune to physical damage and only magic damage is
 * accepted. Magic damage is scaled by magicDamageRate through the ImunityArmor, ActionByDamageType
 * and RateArmor effects it adds, with an optional colour tint and fx. A newer Senescence from the
 * same actor replaces the older one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Senescence : StateEffect
{
	public GameObject fx;
	public float magicDamageRate = 2f;
	public Color color;
	public float lifeTime = 2f;
	
	private ActionByDamageType _adt;
	protected override void _Start ()
	{
		base._Start ();
		List<Senescence> effects = GetComponents<Senescence>();
		foreach(Senescence effect in effects)
		{
			if(effect != this)
			{
				if(effect.actor == actor)
				{
					Destroy(effect);
				}
			}
		}
		
		ImunityArmor ima = mHero.AddEffect<ImunityArmor>();
		ima.lifeTime = lifeTime;
		ima.isMagic = false;
		ima.isPhy = true;
		ima.actor = actor;
		
		_adt = mHero.AddEffect<ActionByDamageType>();
		_adt.isMagicLegal = true;
		_adt.isPhyLegal = false;
		
		
		RateArmor ra = mHero.AddEffect<RateArmor>();
		ra.rate = magicDamageRate;
		ra.lifeTime = lifeTime;
		ra.fxPos = fxPos;
		ra.actor = mHero;
		ra.influentMagic = true;
		ra.influentPhy = false;
		
		// An unset Color is (0,0,0,0), not white, so set the colour to white to skip tinting.
		if(color != Color.white)
		{
			mHero.SetAnimationColor(color);
		}
		AddPersistentFX(fx);
		StartCoroutine(Wake());
	}
	IEnumerator Wake()
	{
	    yield return WaitForSuperAction.Do(this, lifeTime);	
		Destroy(this);
	}

	public override HeroState Change (HeroState state)
	{
		return state;
	}
	protected override void _Destroy ()
	{
		_isAliving = false;
		if(color != Color.white)
		{
			mHero.ResetAnimationColor();
		}
		// Only the damage-type filter is removed here; the two armour effects were given lifeTime
		// and end on their own timers.
		if(_adt != null)
		{
			Destroy(_adt);
		}
		base._Destroy ();
	}
}
