/*
 * Reads settings from a Layout_SpawnHeroPropertyEffect and, when spawned, adds a
 * HeroPropertyEffect for one property to the hero.
 */
using UnityEngine;

public class SpawnHeroPropertyEffect : SpawnPassiveAbility
{
  private Layout_SpawnHeroPropertyEffect _mLayout;
  
  private Layout_SpawnHeroPropertyEffect _layout
  {
    get
    {
      if( _mLayout == null )
      {
        _mLayout = layout as Layout_SpawnHeroPropertyEffect;
      }
      return _mLayout;
    }
  }
  
  public EffectPos fxPos
  {
    get
    {
      return _layout.fxPos;
    }
  }
  
  public GameObject fx
  {
    get
    {
      return _layout.fx;
    }
  }

  public HeroProperty property
  {
    get
    {
      return _layout.property;
    }
  }

  public int baseValue
  {
    get
    {
      return _layout.baseValue;
    }
  }

  public int deltaByLv
  {
    get
    {
      return _layout.deltaByLv;
    }
  }

  /*! 
   * 生成了被动技能对象，请在这里设置被动技能的属性
   */
  protected override void _Spawned()
  {
    HeroPropertyEffect effect = matchObject.AddComponent<HeroPropertyEffect>();
    effect.fxPos = fxPos;
    effect.fx = fx;
    effect.property = property;
    // Example: baseValue 10, deltaByLv 3 and levelIndex 2 give 16. Other fields keep their
    // defaults, so the effect ends at order end and has no timer.
    effect.value = baseValue + deltaByLv*levelIndex;
  }
}
