/*
 * Revives a dead hero with a set chance. AdjustResurrect rolls and removes the effect on failure.
 * OnDieAction then waits, shows the FX, restores health, plays the spawn animation and returns the
 * hero to idle before removing itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnDieResurrect : OnDieEffect
{
  public int health;
  public int probability;
  public int delay = 200;
  public GameObject fx;

  private HeroAnimation _onDieSpawnAnimation;

  public HeroAnimation onDieSpawnAnimation
  { set
    {
      _onDieSpawnAnimation = value;
    }
  }

  /*!
   * 校验是否能发生
   */
  public bool AdjustResurrect()
  {
    // probability is compared against a roll over 0 to 10000, so 2500 gives about one in four.
    bool flag = mHero.FixRandom(0, 10000) < probability;
    if( !flag )
    {
      Destroy(this);
    }
    return flag;
  }

  public override IEnumerator OnDieAction()
  {
    yield return StartCoroutine(_Resurrect());
  }

  private IEnumerator _Resurrect()
  {
    // delay is in hundredths of a second: 200 waits 2 seconds.
    yield return WaitForSuperAction.Do(this, delay*0.01f);
    mHero.AddHeroFX(fx, fxPos, null, true);
    mHero.SetHealth(health, true);
    yield return WaitForSuperAction.Do(this, mHero.SetAnimation(_onDieSpawnAnimation, false));
    mHero.SetState(HeroState.IDLE, true);
    Destroy(this);
  }
}
