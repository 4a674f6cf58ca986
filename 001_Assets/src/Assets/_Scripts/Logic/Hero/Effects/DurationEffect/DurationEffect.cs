/*
 * Base for effects that tick repeatedly: the FX cue and _DoEffect fire once at once, then every
 * interval seconds until about time seconds have passed, and then the effect removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class DurationEffect : HeroEffect
{
  public GameObject fx;
  public float interval = 0.2f;
  public float time = 1.0f;
  private float _time;

  /*! Called from OnDurationEffect */
  protected abstract void _DoEffect();
  
  protected override void _Start()
  { base._Start();
    AddPersistentFX(fx);
    StartCoroutine(_OnDurationEffect());
  }

  private IEnumerator _OnDurationEffect()
  {
    while( _time < time )
    {
      Occur();
      _DoEffect();
      // interval must be positive, or _time never reaches time and the loop does not end.
      _time += interval;
      yield return WaitForSuperAction.Do(this, interval);
    }
    Destroy(this);
  }
}
