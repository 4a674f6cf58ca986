using UnityEngine;

/// <summary>
/// Heals the hero by cure on each tick and shows the number, skipping dead heroes.
/// </summary>
public class OnCure : DurationEffect
{ public int cure = 10;

  protected override void _DoEffect()
  {
    if( mHero.state != HeroState.DIE )
    {
      mHero.health  += cure; 
      mHero.ShowAddHealth(cure);
    }
  }
}
