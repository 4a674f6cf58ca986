/*
 * Hits targets in turn, shoving each one along the caster's facing, with damage that grows per
 * hit. Attack schedules _OnFX after fxDelay. _ApplyFX waits hitDelay and then hits targets
 * applyInterval apart with a rising magnify. The _ApplySingleEffect override moves each target
 * before the base effect runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Suppress : HeroAction {
	private Layout_Suppress _layout { get { return layout as Layout_Suppress; } }

	/// <summary>
	/// When false, the hit loop passes false to the interval wait and does not break on forceQuit.
	/// </summary>
	public bool canForceQuit { get { return _layout.canForceQuit; } }
	
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
	private float _hitDelay { get { return _layout.hitDelay * 0.01f; } }
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public GameObject fx { get { return _layout.fx; } }
	public bool fxOnTarget { get { return _layout.fxOnTarget; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	private float _suppressDistance { get { return _layout.suppressDistance * 0.01f; } }
	public int suppressDamageRate { get { return _layout.suppressDamageRate; } }

	private void _OnFX(List<Hero> targets) {
		if (fx != null && !fxOnTarget) {
			Vector3 offset = fxOffset;
			if (!mHero.isFacingRight) offset.x *= -1f;
			_BuildDMoveEffect(fx, mHero.position + offset);
		}
		StartCoroutine(_ApplyFX(targets));
	}

	private IEnumerator _ApplyFX(List<Hero> targets) {
		yield return StartCoroutine(WaitForSuperAction(_hitDelay, true));
		if (!forceQuit) {
			int magnify = 100;
			foreach (Hero tTarget in targets) {
				Hero target = ConfirmTarget(tTarget);
				if (target == null) break;
				if (fx != null && fxOnTarget) {
					Vector3 offset = fxOffset;
					if (!mHero.isFacingRight) offset.x *= -1f;
					// Even with fxOnTarget, the effect is placed at the caster's offset position,
					// once per hit.
					_BuildDMoveEffect(fx, mHero.position + offset);
				}
				ApplyEffect(target, magnify);
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, canForceQuit));
				if (canForceQuit && forceQuit) break;
				// The rise comes after the break check; with a rate of 20 the magnify values run
				// 100, 120, 140.
				magnify += suppressDamageRate;
			}
		}
	}

	protected override void _ApplySingleEffect(Hero attacker, Hero target, int discount) {
		Vector3 pos = target.matchObject.position;
		// The shove follows the attacker's facing: a _suppressDistance of 0.5 moves a target from
		// x = 2 to 2.5 when the attacker faces right.
		if (attacker.isFacingRight) pos.x += _suppressDistance;
		else pos.x -= _suppressDistance;
		target.matchObject.position = pos;
		base._ApplySingleEffect(attacker, target, discount);
	}

	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
}
