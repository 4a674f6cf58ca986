/*
 * StandThere variant for one target that heals the caster by the total health its hits took.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereVampire : StandThere {
	protected override IEnumerator Attack(List<Hero> targets) {
		if (targets.Count > 1) Debug.LogError("错误：StandThereVampire不支持多重施法");
		// Attack has no yield, so the multi-target check runs as soon as it is called, before
		// base.Attack's iterator starts.
		return base.Attack(targets);
	}

	protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify) {
		int shouldIncHealth = 0;
		foreach (Hero target in targets) {
			if (mHero.dotaProxy.isCurrentOrderOver || mHero.state == HeroState.Died) break;
			if (IsLegalAttack(target)) {
				int oldHealth = target.health;
				_ApplySingleEffect(mHero, target, magnify);
				int newHealth = target.health;
				// Only health drops count. The heal is applied once after the loop, and only if
				// the caster is alive.
				if (newHealth < oldHealth) shouldIncHealth += oldHealth - newHealth;
			}
			yield return StartCoroutine(WaitForSuperAction(actionTarget.mHitInterval, false));
		}
		if (mHero.state != HeroState.Died && shouldIncHealth > 0) {
			mHero.health += shouldIncHealth;
			mHero.ShowAddHealth(shouldIncHealth);
		}
		yield return null;
	}
}
