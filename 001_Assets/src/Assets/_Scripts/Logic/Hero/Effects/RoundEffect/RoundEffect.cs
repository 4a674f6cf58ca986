/*
 * Base for effects kept in a static list from start until destroy, so code holding the list can
 * call GoOn on each live one.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class RoundEffect : HeroEffect
{
  public static List<RoundEffect> allEffects = new List<RoundEffect>();

  protected override void _Start()
  { base._Start();
    allEffects.Add(this);
  }

  public abstract void GoOn();

  protected override void _Destroy()
  { allEffects.Remove(this);
    base._Destroy();
  }
}
