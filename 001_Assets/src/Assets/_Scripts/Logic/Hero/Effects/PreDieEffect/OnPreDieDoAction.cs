using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the configured HeroAction and waits for it to finish, logging an error when none is set.
/// </summary>
public class OnPreDieDoAction : OnPreDieEffect
{ public HeroAction action;
  public override IEnumerator OnPreDieAction()
  {
    if( action == null )
    {
      Debug.LogError("OnPreDieDoAction 未配置执行动作");
    }
    yield return StartCoroutine( action.CoroutineDo());
  }
}
