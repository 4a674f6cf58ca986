/*
 * Fires one tracking or straight projectile per target, one after another. Attack starts _Shoot
 * without waiting on it and then holds for the caster's animation, so the volley runs alongside
 * the animation. _Shoot waits fxDelay, spawns each projectile with a Liner, and waits
 * applyInterval before the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootBall : HeroAction {
	private Layout_ShootBall _layout { get { return layout as Layout_ShootBall; } }

	/// <summary>
	/// Layout times are stored in hundredths, so an applyInterval of 25 becomes 0.25.
	/// </summary>
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
	public GameObject projectile { get { return _layout.projectile; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	public bool isTrack { get { return _layout.isTrack; } }

	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public float _flySpeed { get { return _layout.flySpeed * 0.01f; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(_Shoot(targets));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
	
	private IEnumerator _Shoot(List<Hero> targets) {
		yield return StartCoroutine(WaitForSuperAction(_fxDelay, true));
		if (!forceQuit) {
			for (int i = 0; i < targets.Count; i++) {
				Hero target = ConfirmTarget(targets[i]);
				// A target that ConfirmTarget rejects ends the volley, so later targets in the
				// list get no projectile.
				if (target == null) break;
				
				Vector3 offset = fxOffset;
				// Mirror the horizontal offset when facing left so it points the way the caster
				// faces.
				if (!mHero.isFacingRight) offset.x *= -1f;
				MatchObject mo = _BuildMFX(projectile);
				MatchManager.instance.AddMatchObject(mo);
				mo.position = mHero.position + offset;
				Liner liner = mo.AddComponent<Liner>();
				liner.Init(this);
				liner.MoveTo(target, isTrack, _flySpeed, 100);
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
				if (forceQuit) break;
			}
		}
	}
}
