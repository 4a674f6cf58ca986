/*
 * Launches one Ejection effect from the caster's position at the first target after fxDelay.
 * Attack starts _DoFX without awaiting it and holds for the caster's animation. The Ejection
 * component gets the layout's type, rate and fly speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereEjection : HeroAction {
	private Layout_StandThereEjection _layout { get { return layout as Layout_StandThereEjection; } }
	
	private EjectionType _ejectionType { get { return _layout.ejectionType; } }
	private int _ejectionRate { get { return _layout.ejectionRate; } }
	private float _flySpeed { get { return _layout.flySpeed * 0.01f; } }
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public float _hitDelay { get { return _layout.hitDelay * 0.01f; } }
	
	public GameObject ejection { get { return _layout.ejection; } }
	public bool isFormAttackerToTarget { get { return _layout.isFormAttackerToTarget; } }
	public Vector3 fxOffset { get { return _layout.fxOffset; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		// Only targets[0] is passed on; the other targets in the list are not used here.
		StartCoroutine(_DoFX(targets[0]));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	private IEnumerator _DoFX(Hero target) {
		yield return StartCoroutine(WaitForSuperAction(_fxDelay, true));
		if (!forceQuit) {
			// Nothing is spawned when forceQuit is set or ConfirmTarget returns null.
			target = ConfirmTarget(target);
			if (target != null) {
				MatchObject mo = _BuildMFX(ejection);
				MatchManager.instance.AddMatchObject(mo);
				mo.position = mHero.position;
				Ejection effect = mo.AddComponent<Ejection>();
				effect.Init(this);
				effect.Do(target, _ejectionType, _ejectionRate, _flySpeed);
			}
		}
	}
}
