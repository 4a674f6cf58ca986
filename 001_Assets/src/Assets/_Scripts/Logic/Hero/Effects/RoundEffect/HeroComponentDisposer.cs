/*
 * Shows an FX and destroys the given component together with itself after time seconds, on the
 * hero's death or at order end, whichever comes first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*! 能够播放fx，然后将指定的一个Component在time之后参数的小组件
 */
public class HeroComponentDisposer : HeroEffect
{
  public GameObject fx;//特效
  public MatchBehavior component;//将要参数的组件
  public float time = 1;//经过该参数时间销毁组件
  
  protected override void _Start()
  { base._Start();
    mHero.die += mHero_die;
    AddPersistentFX(fx);
    StartCoroutine(Wake());
  }

  void mHero_die ()
  {
    Destroy(this);
  }

  IEnumerator Wake()
  {
    yield return WaitForSuperAction.Do(this, time);
    Destroy(this);
  }

  protected override void _Destroy()
  { 
    // Done here so every removal path also takes the component away.
    Destroy(component);
    component = null;
    mHero.die -= mHero_die;
    base._Destroy();
  }
}
