/*
 * Draws a beam from the caster to each target in turn and applies the effect to that target after
 * hitDelay. After fxDelay, the scheduled _OnFX starts _ApplyFX, which steps through the targets
 * applyInterval apart while Attack holds for the caster's animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootBeam : HeroAction {
	private Layout_ShootBeam _layout { get { return layout as Layout_ShootBeam; } }
	
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
	public GameObject beamFX { get { return _layout.beamFX; } }
	
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public float _hitDelay { get { return _layout.hitDelay * 0.01f; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
	
	private void _OnFX(List<Hero> targets) {
		StartCoroutine(_ApplyFX(targets));
	}

	private IEnumerator _ApplyFX(List<Hero> targets) {
		foreach (Hero tTarget in targets) {
			Hero target = ConfirmTarget(tTarget);
			if (target == null) break;
			
			_BuildDMoveEffect(beamFX, mHero.position, target.position);
			// The hit is scheduled, not awaited, so the interval before the next beam starts
			// counting right away.
			StartCoroutine(WaitForSuperAction(_hitDelay, ApplyEffect, target, false));
			yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
			if (forceQuit) break;
		}
	}
}
