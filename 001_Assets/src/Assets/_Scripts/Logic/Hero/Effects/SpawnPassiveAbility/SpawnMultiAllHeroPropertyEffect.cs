/*
 * Adds one AllHeroPropertyEffect per entry of the layout's propertyData. Each has its own FX,
 * property and level-scaled value, but all share one legal-target rule. At most one round of speed
 * floating text is pushed per spawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnMultiAllHeroPropertyEffect : SpawnPassiveAbility
{
  private Layout_SpawnMultiAllHeroPropertyEffect _mLayout;
  
  private Layout_SpawnMultiAllHeroPropertyEffect _layout
  {
    get
    {
      if( _mLayout == null )
      {
        _mLayout = layout as Layout_SpawnMultiAllHeroPropertyEffect;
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

  public LegalTargetType legalTargetType
  {
    get
    {
      return _layout.legalTargetType;
    }
  }

  /*! 
   * 生成了被动技能对象，请在这里设置被动技能的属性
   */
  protected override void _Spawned()
  {
    bool shown = false;
    propertyData.ForEach(p=>{
    AllHeroPropertyEffect effect = matchObject.AddComponent<AllHeroPropertyEffect>();
    effect.fxPos = p.fxPos;
    effect.fx = p.fx;
    effect.property = p.property;
    effect.legalTargetType = legalTargetType;
    // Example: baseValue 4, deltaByLv 2 and levelIndex 1 give 6.
    effect.value = p.baseValue + p.deltaByLv*levelIndex;
      // shown turns true after the first speed-related entry, so later entries add no text; the
      // first entry's sign picks decrease, increase or no text.
      if( !MatchManager.instance.isQuickly  && !shown )
      {
        switch (p.property)
        {
          case HeroProperty.ACT_PER_HOUR:
          case HeroProperty.MOVE_PROBABILITY:
          case HeroProperty.RUN_SPEED:
          case HeroProperty.WALK_SPEED:
        Hero.allHeros.ForEach(h =>{
          if( effect.value < 0 )
          {
            // Texts are looked up through OTManager before being handed to FFloatText.
            MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.INVALID, Basic.Managers.OTManager.Get("floating_text_dec_speed")));
          }
          else if( effect.value > 0 )
          {
            MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.CRITIAL, Basic.Managers.OTManager.Get("floating_text_inc_speed")));
          }
          });
          shown = true;
          break;
        default:
          break; 
        }
      }
    });
  }
}
