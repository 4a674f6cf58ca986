/*
 * Sends one projectile in a straight line from a point beside the caster to a point _distance
 * further along its facing, timed so the flight takes flyTime. Only targets[0] is used; _OnFX
 * spawns the projectile after fxDelay while Attack holds for the animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootLiner : HeroAction {
	private Layout_ShootLiner _layout { get { return layout as Layout_ShootLiner; } }
	
	public GameObject projectile { get { return _layout.projectile; } }
	
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public Vector3 from { get { return _layout.from; } }
	private float _distance { get { return _layout.distance * 0.01f; } }
	private float _flyTime { get { return _layout.flyTime * 0.01f; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		if (targets.Count > 1) Debug.LogError("错误：ShootLiner不支持多重施法");
		
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	private void _OnFX(Hero target) {
		int flag = 1;
		if (!mHero.isFacingRight) flag = -1;
		// The from offset is mirrored in x when facing left, so it stays on the facing side.
		Vector3 startPos = mHero.position + new Vector3(flag * from.x, from.y, from.z);
		Vector3 endPos = startPos;
		endPos.x += flag * _distance;
		
		if (projectile == null) {
			Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
		} else {
			MatchObject mo = _BuildMFX(projectile);
			MatchManager.instance.AddMatchObject(mo);
			mo.position = startPos;
			Liner liner = mo.AddComponent<Liner>();
			liner.Init(this);
			// Speed is distance over time: layout values 500 and 50 become 5 and 0.5, which gives
			// a speed of 10.
			liner.MoveTo(target, endPos, _distance / _flyTime, 100);
		}
	}
}
