/*
 * Adds value to one property of its own hero through Change. It can end after lifeTime seconds, at
 * order end when isOneTurn is set, on the hero's death when isDestroyWhenHeroDie is set, and on
 * the actor's death when isDestroyWhenActorDie is set.
 */
using UnityEngine;

public class HeroPropertyEffect : HeroEffect
{ public Hero actor;
  public bool canOverlap;
  public GameObject fx;
  public HeroProperty property;
  public int value;
  public bool isDestroyWhenHeroDie;
  public bool isDestroyWhenActorDie;
  public bool canChangeSingleToAoe;
  public float lifeTime = -1;
  public bool isOneTurn = true;
  private WaitForSuperAction _waiter;
  
  protected override void _Start()
  { base._Start();
    // Copied before AddPersistentFX, which reads the order-over flag, so the FX ends on the same
    // rule.
    _isDestroyWhenHeroDie = isDestroyWhenHeroDie;
    _isDestroyWhenOrderOver = isOneTurn;
    // The default -1 means no timer.
    if( lifeTime > 0 )
    { WaitForSuperAction.Do(this, lifeTime, _Dispose);
    }
    AddPersistentFX(fx);
    if( actor != null )
      actor.die += actor_die;
  }

  void actor_die ()
  {
    if( isDestroyWhenActorDie )
      Destroy(this);
  }

  private void _Dispose()
  {
    Destroy(this);
  }

	public int Change(HeroProperty property, int value)
  {
    if( this.property == property )
    {
      return value + this.value;
    }
    return value;
  }

  public float Change(HeroProperty property, float value)
  {
    if( this.property == property )
    {
      return value + this.value;
    }
    return value;
  }

  protected override void _Destroy()
  { if( actor != null )
      actor.die -= actor_die;
    actor = null;
    base._Destroy();
  }
}
