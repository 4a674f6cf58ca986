/*
 * Fires a string of ballistic arrows at one target, each aimed at a point a fixed distance
 * straight ahead of the caster. After fxDelay, _OnFX starts _Shoot, which fires the level-scaled
 * number of arrows interval apart and stops early on forceQuit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootFront : HeroAction {
	private Layout_ShootFront _layout { get { return layout as Layout_ShootFront; } }
	
	public GameObject projectile { get { return _layout.projectile; } }
	
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	private float _distance { get { return _layout.distance * 0.01f; } }
	public int baseQuantity { get { return _layout.baseQuantity; } }
	public float quantityByLv { get { return _layout.quantityByLv; } }
	private float _interval { get { return _layout.interval * 0.01f; } }
	
	private IEnumerator _Shoot(Hero target) {
		// The level bonus is truncated: baseQuantity 2, quantityByLv 0.5 and levelIndex 3 give 2 +
		// (int)1.5 = 3 arrows.
		int quantity = baseQuantity + (int)(quantityByLv * levelIndex);
		for (int i = 0; i < quantity; i++) {
			// Each later arrow gets a larger time and height offset, so the third arrow (i = 2) is
			// shot with 20 and 10.
			_ShootArrow(target, 10 * i, 5 * i);
			yield return StartCoroutine(WaitForSuperAction(_interval, true));
			if (forceQuit) break;
		}
		yield return null;
	}

	private void _ShootArrow(Hero target, int timeOffset, int heightOffset) {
		Vector3 offset = fxOffset;
		if (!mHero.isFacingRight) offset.x *= -1f;
		Vector3 startPos = mHero.position + offset;
		Vector3 endPos = startPos;
		// The end point keeps the start's height and depth and moves only along x, in the facing
		// direction.
		endPos.x += mHero.isFacingRight ? _distance : -_distance;
		
		if (projectile == null) {
			Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
		} else {
			MatchObject mo = _BuildMFX(projectile);
			MatchManager.instance.AddMatchObject(mo);
			mo.position = startPos;
			BallisticProjectile ballistic = mo.AddComponent<BallisticProjectile>();
			ballistic.Init(this);
			ballistic.Shoot(mHero, target, endPos, timeOffset, heightOffset);
		}
	}
	
	protected override IEnumerator Attack(List<Hero> targets) {
		// Only targets[0] is used; extra targets are logged as an error and ignored.
		if (targets.Count > 1) Debug.LogError("错误：ShootFront不支持多重施法");
		
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	private void _OnFX(Hero target) {
		StartCoroutine(_Shoot(target));
	}
}
