/*
 * Deals damage on each tick through the hero's Armor with isMagic set, so that defence effects can
 * alter it. It tints the hero for its lifetime unless color is white.
 */
using UnityEngine;

public class OnFire : DurationEffect
{ public Hero actor;
  public Color color;
  public int damage = 10;
  
  protected override void _Start()
  { base._Start();
    if( color != Color.white )
    {
      mHero.SetAnimationColor(color);
    }
  }

  protected override void _Destroy()
  {
    _isAliving = false;
    if( color != Color.white )
    {
      mHero.ResetAnimationColor();
    }
    actor = null;
    base._Destroy();
  }

  protected override void _DoEffect()
  {
    if( mHero.state != HeroState.DIE )
    { mHero.health += mHero.Armor(damage, actor, true);
    }
  }
}
