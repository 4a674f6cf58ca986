/*
 * Burns the caster's own health in ticks while applying the effect to every target on each tick.
 * Attack plays the first animation and waits changeAnimationDelay. It then schedules the inherited
 * _OnFX, stores the per-tick burn and tick count in _burn and _times, and holds for all ticks
 * while hitAnimation plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereBurn : StandThere {
	private Layout_StandThereBurn _layout { get { return layout as Layout_StandThereBurn; } }
	
	private float _changeAnimationDelay { get { return _layout.changeAnimationDelay * 0.01f; } }
	private int _burn;
	private int _times;
	
	protected override IEnumerator _ApplyFX(List<Hero> targets) {
		yield return StartCoroutine(WaitForSuperAction(_hitDelay, true));
		if (!forceQuit) {
			NirvanaWatch nirvanaWatch = mHero.GetComponent<NirvanaWatch>();
			while (_times > 0) {
				if (nirvanaWatch != null) {
					// When a NirvanaWatch is present, the burn becomes the negated value that
					// Change returns for -_burn.
					_burn = nirvanaWatch.Change(-_burn) * -1;
				}
				mHero.health -= _burn;
				_times--;
				foreach (Hero tTarget in targets) {
					Hero target = ConfirmTarget(tTarget);
					if (target == null) break;
					ApplyEffect(target);
				}
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
				if (!mustApplyMaxPreferredCount && forceQuit) break;
				// Ticks stop and forceQuit is set once no hero of another team is alive or
				// funeraling.
				bool existOppHero = Hero.allHeros.Exists(h => h.realTeamID != mHero.realTeamID && (h.state != HeroState.Died || h.isFuneraling));
				if (!existOppHero) {
					forceQuit = true;
					break;
				}
			}
		}
		yield return null;
	}

	protected override IEnumerator Attack(List<Hero> targets) {
		mHero.SetAnimation(mHeroAnimation, false);
		yield return StartCoroutine(WaitForSuperAction(_changeAnimationDelay, true));
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		// Burn grows with level: baseBurn 50, burnByLv 10 and level 3 give 80 per tick.
		_burn = _layout.baseBurn + _layout.burnByLv * level;
		if (_layout.baseBurn <= 0 && _layout.burnByLv <= 0) Log.Error(mHero.baseData.tplID + " 的 StandThereBurn 中的 baseBurn 和 burnByLv 不能全小于 0");
		// Ceiling division gives the ticks needed to burn through current health; 250 health at 80
		// burn gives (250 + 79) / 80 = 4.
		_times = (mHero.health + _burn - 1) / _burn;
		mHero.SetAnimation(_layout.hitAnimation, true);
		float CD = _times * _applyInterval;
		yield return StartCoroutine(WaitForSuperAction(CD, true));
	}
}
