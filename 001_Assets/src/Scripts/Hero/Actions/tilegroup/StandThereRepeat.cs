/*
 * Hands the whole target list to one ChainRepeat effect, together with the layout's interval and
 * times. After fxDelay, _OnFX starts _ApplyFX, which spawns that effect and then waits
 * applyInterval. Attack meanwhile holds for the caster's animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereRepeat : HeroAction {
	private Layout_StandThereRepeat _layout { get { return layout as Layout_StandThereRepeat; } }
	
	protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
	private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
	public GameObject repeatFX { get { return _layout.repeatFX; } }
	private float _interval { get { return _layout.interval * 0.01f; } }
	public int times { get { return _layout.times; } }
	
	protected override IEnumerator Attack(List<Hero> targets) {
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
	
	private void _OnFX(List<Hero> targets) {
		StartCoroutine(_ApplyFX(targets));
	}

	private IEnumerator _ApplyFX(List<Hero> targets) {
		if (repeatFX == null) {
			Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
		} else {
			// The effect object is built straight from the prefab, and its position is not set
			// here.
			MatchObject mo = new MatchObject(repeatFX);
			MatchManager.instance.AddMatchObject(mo);
			ChainRepeat repeaterFX = mo.AddComponent<ChainRepeat>();
			repeaterFX.Init(this);
			repeaterFX.Do(targets, _interval, times);
		}
		yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
	}
}
