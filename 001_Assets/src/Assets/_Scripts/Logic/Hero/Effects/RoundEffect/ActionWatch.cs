/*
 * Counts the hero's own attacks from one skill slot and sets its health to 0 on the maxCount-th
 * such attack, then removes itself. The hero's death also removes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionWatch : HeroEffect
{
  public SkillPos watchAction;
  public int maxCount = 4;

  private int _excuteCount;
  
  protected override void _Start()
  { base._Start();
    mHero.die += mHero_die;
    HeroAction.afterAnyAttack += HeroAction_afterAnyAttack;
  }

  void HeroAction_afterAnyAttack (Hero attacker, List<Hero> targets, HeroAction action  )
  {
    if( attacker == mHero && action.skillPos == watchAction )
    {
      _excuteCount++;
      if( _excuteCount >= maxCount  )
      {
        mHero.health = 0;
        Destroy(this);
      }
    }
  }

  void mHero_die ()
  {
    Destroy(this);
  }

  protected override void _Destroy()
  {
    // afterAnyAttack is static, so without this the removed component would keep receiving
    // attacks.
    HeroAction.afterAnyAttack -= HeroAction_afterAnyAttack;
    mHero.die -= mHero_die;
    base._Destroy();
  }
}
