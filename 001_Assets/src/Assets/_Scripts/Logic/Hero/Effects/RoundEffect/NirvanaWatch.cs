/*
 * Cancels a lethal hit by adding a Nirvana component and holding the hero at 1 health, up to
 * maxCount times. While a Nirvana is present, lethal hits are cancelled too. Once the count is
 * used up, the next lethal hit removes this watch and passes through.
 */
using UnityEngine;

public class NirvanaWatch : DefendEffect
{ public bool isMagic;
  public int baseHealty;
  public int deltaHealtyByLv;
  public int levelIndex;
  public GameObject fx;
  public bool hideObject;

  public int maxCount = 4;
  public int maxAttackNum = 4;
  public int lifeTime = 300;
  private int _executeCount;

  protected override void _Start()
  { base._Start();
    mHero.die += mHero_die; 
  }
  
  public override int Change (int deltaHealth, Hero attacker = null, bool isMagic = false)
  {
    if( deltaHealth < 0  && -deltaHealth >= mHero.health  )
    {
      Nirvana nirvana = matchObject.GetComponent<Nirvana>();
      if( nirvana == null )
      {
        if( _executeCount < maxCount )
        {
          _executeCount++;
          nirvana = matchObject.AddComponent<Nirvana>();
          // Uses the isMagic field, not the parameter of the same name.
          nirvana.isMagic = this.isMagic;
          nirvana.maxAttackNum = maxAttackNum;
          nirvana.lifeTime = lifeTime*0.01f;
          // Example: baseHealty 500, deltaHealtyByLv 100 and levelIndex 2 give 700 times 0.01,
          // which is 7. lifeTime 300 becomes 3 seconds.
          nirvana.healthy = Mathf.CeilToInt((baseHealty + deltaHealtyByLv*levelIndex)*0.01f );
          nirvana.fx = fx;
          nirvana.hideObject = hideObject;
          mHero.health = 1;
          return 0;
        }
        Destroy(this);
      }
      else
      {
        mHero.health = 1;
        return 0;
      }
    }
    return deltaHealth;
  }

  void mHero_die ()
  {
    Destroy(this);
  }

  protected override void _Destroy()
  {
    mHero.die -= mHero_die;
    base._Destroy();
  }
}
