/*
 * Adds a fixed value to one hero property for any target that the legal-target rule accepts
 * relative to the owning hero. Each live instance sits in a static per-property list, added on
 * start and removed on destroy, so callers can collect all effects for a property. The effect
 * survives order end but goes with the hero's death.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllHeroPropertyEffect : HeroEffect
{ public GameObject fx;
  public HeroProperty property;
  public LegalTargetType legalTargetType;
  public int value;
  private LegalTargetTypeAdjust _legal;
  public static Dictionary<HeroProperty, List<AllHeroPropertyEffect>> allEffects
    = new Dictionary<HeroProperty, List<AllHeroPropertyEffect>>();
  
  /// <summary>
  /// Built once from legalTargetType on first use, so later changes to legalTargetType are ignored.
  /// </summary>
  public LegalTargetTypeAdjust legal
  {
    get
    {
      if( _legal == null )
      {
        _legal = new LegalTargetTypeAdjust(legalTargetType);
      }
      return _legal;
    }
  }

  protected override void _Start()
  { base._Start();
    // Cleared before AddPersistentFX, so the FX also outlives order end.
    _isDestroyWhenOrderOver = false;
    if( !allEffects.ContainsKey(property) )
    {
      allEffects.Add(property, new List<AllHeroPropertyEffect>());
    }
    allEffects[property].Add(this);
    AddPersistentFX(fx);
  }

  protected override void _Destroy()
  {
    if( allEffects.ContainsKey(property) )
    {
      allEffects[property].Remove(this);
    }
    base._Destroy();
  }

  public int Change(HeroProperty property, int value, Hero target)
  {
    if( property == this.property && allEffects.ContainsKey(property) && legal.IsLegal(mHero,target))
    {
      return value + this.value;
    }
    return value;
  }
  
  public float Change(HeroProperty property, float value, Hero target)
  {
    if( property == this.property && allEffects.ContainsKey(property)  && legal.IsLegal(mHero,target))
    {
      // The int value is added to the float as is.
      return value + this.value;
    }
    return value;
  }

}
