/*
 * Fires one ballistic projectile per target, interval apart, after fxDelay. Attack schedules _OnFX
 * and holds for the caster's animation while _Shoot walks the target list, stopping early on
 * forceQuit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootProjectile : HeroAction {
	private Layout_ShootProjectile _layout { get { return layout as Layout_ShootProjectile; } }

	public GameObject projectile { get { return _layout.projectile; } }
	
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	private float _interval { get { return _layout.interval * 0.01f; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
	
	private void _OnFX(List<Hero> targets) {
		StartCoroutine(_Shoot(targets));
	}

	private IEnumerator _Shoot(List<Hero> targets) {
		for (int i = 0; i < targets.Count; i++) {
			// Later shots get larger time and height offsets; the second target (i = 1) gets 10
			// and 5.
			_ShootArrow(10 * i, 5 * i, targets[i]);
			yield return StartCoroutine(WaitForSuperAction(_interval, true));
			if (forceQuit) break;
		}
		yield return null;
	}

	private void _ShootArrow(int timeOffset, int heightOffset, Hero target) {
		Vector3 offset = new Vector3(fxOffset.x, fxOffset.y, fxOffset.z);
		if (!mHero.isFacingRight) offset = new Vector3(-fxOffset.x, fxOffset.y, fxOffset.z);
		
		if (projectile == null) {
			Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
		} else {
			MatchObject mo = _BuildMFX(projectile);
			MatchManager.instance.AddMatchObject(mo);
			// The offset is added to whatever position the object has after _BuildMFX, and it is
			// scaled from hundredths, so an fxOffset.x of 50 shifts it by 0.5.
			mo.position += offset * 0.01f;
			BallisticProjectile ballistic = mo.AddComponent<BallisticProjectile>();
			ballistic.Init(this);
			ballistic.Shoot(mHero, target, timeOffset, heightOffset);
		}
	}
}
