/*
 * Base for per-hero AI components that stay disabled except while the hero may act. The component
 * starts disabled and is enabled on readiness for battle or revival. It is disabled on death, on
 * walking to battle, at the end of the current order and on match timeout. In replay no handlers
 * are attached, so nothing here enables it.
 */
using UnityEngine;

public abstract class ActionAI : MatchBehavior
{
	protected Hero mHero;
	protected HeroAI mHeroAI;
	protected DotaProxy _proxy;
	protected HeroAction _aiAction;

	protected override void _Awake()
	{
		mHero = GetComponent<Hero>();
		mHeroAI = GetComponent<HeroAI>();
		_proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		if(!_proxy.isReplay)
		{
			mHero.die += mHero_die;
			mHero.revive += mHero_revive;
			mHeroAI.walkToBattle += mHeroAI_walkToBattle;
			mHeroAI.readyForBattle += mHeroAI_readyForBattle;
			_proxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
			_proxy.onDotaTimeOut += _dotaProxy_onDotaTimeOut;
		}
		enabled = false;
	}

	private void mHero_revive()
	{
		enabled = true;
	}	
	
	private void mHero_die()
	{
		enabled = false;
	}

	private void _dotaProxy_onDotaTimeOut()
	{
		enabled = false;
	}

	private void _dotaProxy_onCurrentOrderOver()
	{
		enabled = false;
	}

	private void mHeroAI_walkToBattle()
	{
		enabled = false;
	}

	private void mHeroAI_readyForBattle()
	{
		enabled = true;
	}

	protected override void _Destroy()
	{
		// Mirrors the subscription condition in _Awake. _proxy is cleared afterwards, so
		// subclasses must unsubscribe before calling this.
		if(_proxy != null && !_proxy.isReplay)
		{
			mHero.die -= mHero_die;
			mHero.revive -= mHero_revive;

			_proxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
			_proxy.onDotaTimeOut -= _dotaProxy_onDotaTimeOut;
			mHeroAI.walkToBattle -= mHeroAI_walkToBattle;
			mHeroAI.readyForBattle -= mHeroAI_readyForBattle;
		}
		_proxy = null;
	}
}
