/*
 * Soaks attacker damage into a pool of armor points until the pool is spent, then lets the
 * remainder through and removes itself. Matching instances on one object merge their points, and a
 * positive lifeTime removes the armor after that many seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalArmor : DefendEffect
{ public Hero actor;
  public int armor;
  public float lifeTime;
  public GameObject armorFX;
  
  protected override void _Start()
  { base._Start();
    List<NormalArmor> armors = new List<NormalArmor>(GetComponents<NormalArmor>());
    foreach( var armor in armors)
    {
      // IsSameWith runs on the newcomer, so a subclass override decides which existing armor it
      // may merge into.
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
      if( !MatchManager.instance.isQuickly )
      {
        MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.CRITIAL, "floating_text_on_die_armor"));
      }
      // Example: armor 50 and hit -20 leave 30 and return 0. Armor 20 and hit -20 return 0 but
      // remove the armor.
      if( armor > -deltaHealth )
      {
        armor += deltaHealth;
        deltaHealth = 0;
      }
      else
      {
        deltaHealth += armor;
        Destroy(this);
      }
    }
    return deltaHealth;
  }

  public virtual bool IsSameWith(NormalArmor armor)
  {
    return actor == armor.actor;
  }
}
