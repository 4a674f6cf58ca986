/*
 * Base for death-triggered effects, kept alive through hero death and order end so that
 * OnDieAction can still run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class OnDieEffect : HeroEffect
{
  public abstract IEnumerator OnDieAction();

  protected override void _Start()
  { base._Start();
    _isDestroyWhenHeroDie = false;
    _isDestroyWhenOrderOver = false;
  }
}
