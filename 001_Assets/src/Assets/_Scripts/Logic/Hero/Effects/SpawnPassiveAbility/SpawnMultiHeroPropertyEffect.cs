/*
 * Adds one HeroPropertyEffect per entry of the layout's propertyData, each with that entry's FX
 * position, FX, property and level-scaled value.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnMultiHeroPropertyEffect : SpawnPassiveAbility
{
  private Layout_SpawnMultiHeroPropertyEffect _mLayout;
  
  private Layout_SpawnMultiHeroPropertyEffect _layout
  {
    get
    {
      if( _mLayout == null )
      {
        _mLayout = layout as Layout_SpawnMultiHeroPropertyEffect;
      }
      return _mLayout;
    }
  }
  
  public List<HeroPropertyData> propertyData
  {
    get
    {
      return _layout.propertyData;
    }
  }
  
  /*! 
   * 生成了被动技能对象，请在这里设置被动技能的属性
   */
  protected override void _Spawned()
  {
    propertyData.ForEach(p=>{
    HeroPropertyEffect effect = matchObject.AddComponent<HeroPropertyEffect>();
    effect.fxPos = p.fxPos;
    effect.fx = p.fx;
    effect.property = p.property;
    // Example: baseValue 4, deltaByLv 1 and levelIndex 3 give 7.
    effect.value = p.baseValue + p.deltaByLv*levelIndex;
    });
  }
}
