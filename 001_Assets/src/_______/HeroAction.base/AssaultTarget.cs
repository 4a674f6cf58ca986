/*
 * Runs an action that tosses each target into the air in turn. The caster animation plays while a
 * separate coroutine marks the targets Unreachable, plays the fx, then launches each one with an
 * UpDown effect, applying the action's effect once it has risen. Layout timings are in hundredths,
 * so 50 becomes 0.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssaultTarget : HeroAction {
  Layout_AssaultTarget _layout {
    get {
      return layout as Layout_AssaultTarget;
    }
  }
  float _applyInterval {
    get {
      return _layout.applyInterval * 0.01f;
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
  float _moveDelay {
    get {
      return _layout.moveDelay * 0.01f;
    }
  }
  Vector3 _floatPos {
    get {
      return _layout.upPos;
    }
  }
  Vector3 _dropPos {
    get {
      return _layout.dropPos;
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
  float _downTime {
    get {
      return _layout.downTime * 0.01f;
    }
  }

  protected override IEnumerator Attack(List<Hero> targets) {
    // Started without waiting, so the fx sequence runs alongside the caster animation that the
    // last line waits on.
    StartCoroutine(_ToFX(targets));
    _SuperActionPause(targets);
    yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
  }
  IEnumerator _ToFX(List<Hero> targets) {
    List<Hero> ts = new List<Hero>();
    foreach(Hero target in targets) {
      if(!ts.Contains(target)) {
        ts.Add(target);
      }
    }
    // Duplicate targets are collapsed into ts and reported, so each hero is launched once.
    if(targets.Count != ts.Count) {
      Log.Error("错误：AssaultTarget不能对同一英雄多重施法");
    }
    if(_layout.isSuppressMode) {
      yield return StartCoroutine(WaitForSuperAction(_layout.suppressDelay, true));
      if(!forceQuit) {
        Vector3 pos = matchObject.position;
        float x = pos.x;
        // In suppress mode, after suppressDelay the caster's matchObject steps forward by
        // suppressOffsetX hundredths in its facing direction, so 80 moves it 0.8 units.
        float dX = mHero.isFacingRight ? _layout.suppressOffsetX * 0.01f : -_layout.suppressOffsetX * 0.01f;
        pos.x = x + dX;
        matchObject.position = pos;
      }
    }
    if(!forceQuit) {
      foreach(Hero t in ts) {
        // Several target types here return no hits for an Unreachable hero, so marking happens
        // before the fx delay.
        t.AddEffect<Unreachable>();
      }
      yield return StartCoroutine(WaitForSuperAction(_fxDelay, true));
      if(forceQuit) {
        foreach(Hero t in ts) {
          // On forceQuit the marks are removed again, since these heroes will not be handed to
          // UpDown.
          Destroy(t.GetComponent<Unreachable>());
        }
        yield break;
      }
      foreach(Hero t in ts) {
        _OnFX(t);
      }
      yield return StartCoroutine(WaitForSuperAction(_moveDelay, true));
      foreach(Hero t in ts) {
        if(forceQuit) {
          Destroy(t.GetComponent<Unreachable>());
        }
        else {
          _UpDown(t, t.GetComponent<Unreachable>());
          // Targets rise one at a time, applyInterval apart.
          yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
        }
      }
    }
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
      Log.Error(mHero.dynamicData.tplID + " 的AssaultTarget技能缺少FX");
    }
  }
  void _UpDown(Hero target, Unreachable unreachable) {
    Vector3 floatPos = _floatPos;
    Vector3 dropPos = _dropPos;
    // Offsets are authored for a caster facing right and mirrored on x otherwise.
    if(!mHero.isFacingRight) {
      floatPos.x *= -1f;
      dropPos.x *= -1f;
    }
    UpDown component = (UpDown)target.AddEffect<UpDown>();
    component.Init(this);
    // A downTime of about zero falls back to upTime, so the fall matches the rise.
    component.Do(target.matchObject.position + floatPos, target.matchObject.position + dropPos, _upTime, _waitTime, _downTime > 0.0001f ? _downTime : _upTime, unreachable);
    StartCoroutine(WaitForSuperAction(_upTime, _ApplyEffect, target, false));
  }

  void _ApplyEffect(Hero target) {
    ApplyEffect(target, true);
  }
}
