/*
 * Throws each target hero through the air. The targets are first marked Unreachable. After
 * fxDelay, each one gets a Ballistic component on its own match object, which carries it a set
 * distance along x. Targets are taken one at a time, applyInterval apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootHero : HeroAction {
	/// <summary>
	/// Hit radius in hundredths; the default 100 gives 1.0 through _hitArea.
	/// </summary>
	public int hitArea = 100;

	private Layout_ShootHero _layout { get { return layout as Layout_ShootHero; } }
	
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }

	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	private float _flySpeed { get { return _layout.flySpeed * 0.01f; } }
	private float _flyHeight { get { return _layout.flyHeight * 0.01f; } }
	private float _distance { get { return _layout.distance * 0.01f; } }
	private float _hitArea { get { return hitArea * 0.01f; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(_ToFX(targets));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	private IEnumerator _ToFX(List<Hero> targets) {
		List<Hero> ts = new List<Hero>();
		// Duplicates are dropped so each hero is marked and thrown once; a count mismatch only
		// logs an error.
		foreach (Hero target in targets) if (!ts.Contains(target)) ts.Add(target);
		if (targets.Count != ts.Count) Debug.LogError("错误：AssaultTarget不能对同一英雄多重施法");
		foreach (Hero t in ts) t.AddEffect<Unreachable>();
		yield return StartCoroutine(WaitForSuperAction(_fxDelay, true));
		
		if (forceQuit) {
			// On forceQuit, the Unreachable marks added above are destroyed again.
			foreach (Hero t in ts) Destroy(t.GetComponent<Unreachable>());
		} else {
			foreach (Hero t in ts) {
				if (forceQuit) {
					Destroy(t.GetComponent<Unreachable>());
				} else {
					_OnFX(t, t.GetComponent<Unreachable>());
					yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
				}
			}
		}
	}

	private void _OnFX(Hero target, Unreachable unreachable) {
		// Heroes with isRealMine are pushed toward negative x by _distance, all others toward
		// positive x.
		int flag = target.isRealMine ? -1 : 1;
		Vector3 targetPos = target.matchObject.position;
		targetPos.x += flag * _distance;
		Ballistic ballistic = target.matchObject.AddComponent<Ballistic>();
		ballistic.Init(this);
		ballistic.Shoot(mHero, targetPos, _flySpeed, _flyHeight, 3600, 1f, _hitArea, unreachable);
	}
}
