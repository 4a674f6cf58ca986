using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Declares only an OnPreDieAction coroutine for subclasses to fill in.
/// </summary>
public abstract class OnPreDieEffect : HeroEffect
{
  public abstract IEnumerator OnPreDieAction();
}
