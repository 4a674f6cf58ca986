/*
 * Soaks attacker damage into a pool of armor points and heals the hero by the amount soaked. A new
 * instance merges its points into a matching one on the same object and removes itself. Otherwise
 * it shows its FX and, with a positive lifeTime, expires after that many seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeechHurtArmor : DefendEffect
{ public Hero actor;
  public int armor;
  public float lifeTime;
  public GameObject armorFX;
  
  protected override void _Start()
  { base._Start();
    List<LeechHurtArmor> armors = new List<LeechHurtArmor>(GetComponents<LeechHurtArmor>());
    foreach( var armor in armors)
    {
      // IsSameWith runs on the newcomer, so its own override decides which existing armor it may
      // merge into; GetComponents also returns subclass instances.
      if( armor != this && IsSameWith(armor))
      {
        armor.armor += this.armor;
        Destroy(this);
        return;
      }
    }
    AddPersistentFX(armorFX);
    if( lifeTime > 0 )
      StartCoroutine(_Wake());
  }

  private IEnumerator _Wake()
  {
    yield return WaitForSuperAction.Do(this, lifeTime);
    Destroy( this );
  }
  
  public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
  {
    if( deltaHealth < 0 && attacker != null )
    {
      Occur();
      // Example: armor 50 and hit -20 give armor 30, health +20 and result 0. Armor 30 and hit -50
      // give result -20, health +30 and removal. An exact match, armor 20 and hit -20, also ends
      // here and is removed.
      if( armor > -deltaHealth )
      {
        armor += deltaHealth;
        mHero.health -= deltaHealth;
        deltaHealth = 0;
      }
      else
      {
        deltaHealth += armor;
        mHero.health +=armor;
        mHero.ShowAddHealth(armor);
        Destroy(this);
      }
    }
    return deltaHealth;
  }

  public virtual bool IsSameWith(LeechHurtArmor armor)
  {
    return actor == armor.actor;
  }
}
