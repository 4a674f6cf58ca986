/*
 * Subtracts damage from health directly on each tick, without going through any armor.
 */
using UnityEngine;

public class OnFrozen : DurationEffect
{ public int damage = 10;
  
  protected override void _DoEffect()
  {
    if( mHero.state != HeroState.DIE )
    {
      mHero.health -= damage; 
    }
  }
}
