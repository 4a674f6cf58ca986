/*
 * Same lethal-hit rule as OnDieArmor, but the inherited leech armor then heals the hero by what it
 * soaks.
 */
using UnityEngine;

public class OnDieLeechHurtArmor : LeechHurtArmor
{
  public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
  {
    if( deltaHealth < 0 && -deltaHealth >= mHero.health )
    {
      // Example: health 10, hit -30, armor 50: health is set to 1, the delta becomes -21, the
      // armor drops to 29 and health ends at 22.
      int addHealth = 1 - mHero.health;
      deltaHealth -= addHealth;
      mHero.health = 1;
      if( !MatchManager.instance.isQuickly )
      {
        MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.ORDINARY, addHealth, true));
      }
      return base.Change(deltaHealth, attacker, isMagic);
    }
    return deltaHealth;
  }

  public override bool IsSameWith(LeechHurtArmor armor)
  {
    return armor is OnDieLeechHurtArmor && base.IsSameWith(armor);
  }
}
