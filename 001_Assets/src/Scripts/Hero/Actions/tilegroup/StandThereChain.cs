/*
 * Applies the effect to each target after hitDelay, applyInterval apart, and draws a chain
 * whenever its _ApplyEffect override runs. The override spawns a Chain object at the caster and
 * hands it the targets, the action target's hit interval and the direction flag. It then defers to
 * _ParentApplyEffect for the effect itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereChain : HeroAction {
	private Layout_StandThereChain _layout { get { return layout as Layout_StandThereChain; } }
	
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public float _hitDelay { get { return _layout.hitDelay * 0.01f; } }
	
	public bool isFromAttackerToTarget { get { return _layout.isFromAttackerToTarget; } }
	public GameObject chain { get { return _layout.chain; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	
	protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify) {
		Vector3 offset = fxOffset;
		if (!mHero.isFacingRight) offset.x *= -1f;
		if (chain == null) {
			Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
		} else {
			// The chain object is built directly from the prefab, not through _BuildMFX.
			MatchObject mo = new MatchObject(chain);
			MatchManager.instance.AddMatchObject(mo);
			mo.position = mHero.position;
			Chain chainFX = mo.AddComponent<Chain>();
			chainFX.Init(this);
			chainFX.Do(targets, actionTarget.mHitInterval, isFromAttackerToTarget);
		}
		yield return StartCoroutine(_ParentApplyEffect(targets, magnify));
	}
	
	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	private void _OnFX(List<Hero> targets) {
		StartCoroutine(_ApplyFX(targets));
	}

	private IEnumerator _ApplyFX(List<Hero> targets) {
		// The hitDelay wait passes false, and the loop below has no forceQuit test. It ends only
		// at the end of the list or at an unconfirmed target.
		yield return StartCoroutine(WaitForSuperAction(_hitDelay, false));
		foreach (Hero tTarget in targets) {
			Hero target = ConfirmTarget(tTarget);
			if (target == null) break;
			ApplyEffect(target);
			yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
		}
	}
}
