/*
 * Runs an action on one target. While the caster animation plays, the fx is scheduled after
 * fxDelay, and hitDelay after that ApplyEffect is called. The _ApplyEffect override first lifts
 * each given hero with Unreachable and UpDown, then waits out the rise, hover and fall, and only
 * then runs the base effect step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssaultTargets : HeroAction {
  Layout_AssaultTargets _layout {
    get {
      return layout as Layout_AssaultTargets;
    }
  }
  float _fxDelay {
    get {
      return _layout.fxDelay * 0.01f;
    }
  }
  public GameObject fx {
    get {
      return _layout.fx;
    }
  }
  public bool isPlayAtTargetPos {
    get {
      return _layout.isPlayAtTargetPos;
    }
  }
  public Vector3 upPos {
    get {
      return _layout.upPos;
    }
  }
  float _hitDelay {
    get {
      return _layout.hitDelay * 0.01f;
    }
  }
  float _upTime {
    get {
      return _layout.upTime * 0.01f;
    }
  }
  float _waitTime {
    get {
      return _layout.waitTime * 0.01f;
    }
  }

  protected override IEnumerator Attack(List<Hero> targets) {
    // Only targets[0] is used; extra targets are logged as an error and ignored.
    if(targets.Count > 1) {
      Debug.LogError("错误：AssaultTargets不支持多重施法");
    }
    StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], true));
    _SuperActionPause(targets);
    yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
  }
  void _OnFX(Hero target) {
    if(fx != null) {
      if(isPlayAtTargetPos) {
        _BuildDMoveEffect(fx, target.position);
      }
      else {
        _BuildDMoveEffect(fx, mHero.position);
      }
    }
    else {
      Debug.LogError(mHero.dynamicData.tplID + " 的AssaultTargets技能缺少FX");
    }
    StartCoroutine(WaitForSuperAction(_hitDelay, ApplyEffect, target, true));
  }
  protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify) {
    System.Array.ForEach<Hero>(targets.ToArray(), delegate(Hero target) {
      _UpDown(target);
    }
    );
    // The wait covers rise and fall at upTime each plus the hover: upTime 30 and waitTime 40 give
    // 0.3 + 0.4 + 0.3 = 1.0.
    yield return StartCoroutine(WaitForSuperAction(_waitTime + _upTime * 2f, true));
    yield return StartCoroutine(_ParentApplyEffect(targets, magnify));
  }
  void _UpDown(Hero target) {
    Unreachable component = (Unreachable)target.AddEffect<Unreachable>();
    UpDown component2 = (UpDown)target.AddEffect<UpDown>();
    component2.Init(this);
    // Rise and fall both take upTime, and the hero lands back where it started.
    component2.Do(target.matchObject.position + upPos, target.matchObject.position, _upTime, _waitTime, _upTime, component);
  }
}
