/*
 * Scales attacker damage by rate for the damage kinds that are switched on. A positive lifeTime
 * removes the armor after that many seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RateArmor : DefendEffect
{ public Hero actor;
  public float rate;
  public float lifeTime;
  public bool influentPhy = true;
  public bool influentMagic = true;
  public GameObject armorFX;
  
  protected override void _Start()
  { base._Start();
    List<RateArmor> armors = new List<RateArmor>(GetComponents<RateArmor>());
    foreach( var armor in armors)
    {
      // Removes the first other RateArmor whose actor differs and stops; ones with the same actor
      // stay.
      if( armor != this && !IsSameWith(armor))
      {
        Destroy(armor);
        break;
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
    // && binds tighter than ||, so this reads as physical-and-allowed or magic-and-allowed.
    if( (influentPhy && !isMagic || influentMagic && isMagic) && deltaHealth < 0 && attacker != null )
    {
      Occur();
      // The cast truncates toward zero: -25 at rate 0.5 becomes -12.
      deltaHealth = (int)(deltaHealth*rate);
    }
    return deltaHealth;
  }

  public virtual bool IsSameWith(RateArmor armor)
  {
    return actor == armor.actor;
  }
}
