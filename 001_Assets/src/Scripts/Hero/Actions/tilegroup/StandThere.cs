/*
 * Applies the effect to each target in turn while the caster stays put, with an optional effect
 * shown once at the caster or once per target. Attack schedules _OnFX after fxDelay. _OnFX places
 * the caster-side effect and starts _ApplyFX, which waits hitDelay and then hits targets
 * applyInterval apart. _ApplyFX is virtual and _OnFX is protected, so subclasses can replace the
 * hit loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThere : HeroAction {
	private Layout_StandThere _layout { get { return layout as Layout_StandThere; } }
	
	/// <summary>
	/// When true, the hit loop passes false to the interval wait and does not break on forceQuit.
	/// </summary>
	public bool mustApplyMaxPreferredCount { get { return _layout.mustApplyMaxPreferredCount; } }
	
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
	protected float _hitDelay { get { return _layout.hitDelay * 0.01f; } }
	protected float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public GameObject fx { get { return _layout.fx; } }
	public bool fxOnTarget { get { return _layout.fxOnTarget; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	public bool isFxFollowTargetHero { get { return _layout.isFxFollowTargetHero; } }
	public bool isFxCreateBySelfPos { get { return _layout.isFxCreateBySelfPos; } }

	protected void _OnFX(List<Hero> targets) {
		// fxOnTarget chooses between this single effect at the caster and one effect per target
		// inside _ApplyFX.
		if (fx != null && !fxOnTarget) {
			Vector3 offset = fxOffset;
			if (!mHero.isFacingRight) offset.x *= -1f;
			_BuildDMoveEffect(fx, mHero.position + offset);
		}
		StartCoroutine(_ApplyFX(targets));
	}

	protected virtual IEnumerator _ApplyFX(List<Hero> targets) {
		yield return StartCoroutine(WaitForSuperAction(_hitDelay, true));
		if (!forceQuit) {
			foreach (Hero tTarget in targets) {
				Hero target = ConfirmTarget(tTarget);
				if (target == null) break;
				if (fx != null && fxOnTarget) {
					Vector3 offset = fxOffset;
					if (!mHero.isFacingRight) offset.x *= -1f;
					// With isFxCreateBySelfPos, the per-target effect starts at the caster's
					// offset position instead of the target's. isFxFollowTargetHero picks
					// CenterFollow over Center.
					if (isFxCreateBySelfPos) {
						_BuildDMoveEffect(fx, mHero.position + offset, target, isFxFollowTargetHero ? EffectPos.CenterFollow : EffectPos.Center);
					} else {
						_BuildDMoveEffect(fx, target.position + offset, target, isFxFollowTargetHero ? EffectPos.CenterFollow : EffectPos.Center);
					}
				}
				ApplyEffect(target);
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
				if (!mustApplyMaxPreferredCount && forceQuit) break;
			}
		}
	}

	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
}
