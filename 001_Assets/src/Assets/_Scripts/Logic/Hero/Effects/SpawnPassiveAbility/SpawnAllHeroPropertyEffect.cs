/*
 * Reads settings from a Layout_SpawnAllHeroPropertyEffect and, when spawned, adds one
 * AllHeroPropertyEffect whose value grows with the ability level. For speed-related properties it
 * also pushes a floating text over every hero, unless the match runs quickly.
 */
using UnityEngine;

public class SpawnAllHeroPropertyEffect : SpawnPassiveAbility
{
  private Layout_SpawnAllHeroPropertyEffect _mLayout;
  
  private Layout_SpawnAllHeroPropertyEffect _layout
  {
    get
    {
      if( _mLayout == null )
      {
        // layout must be of this type; otherwise the cast gives null and every property throws.
        _mLayout = layout as Layout_SpawnAllHeroPropertyEffect;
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

  public LegalTargetType legalTargetType
  {
    get
    {
      return _layout.legalTargetType;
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
    AllHeroPropertyEffect effect = matchObject.AddComponent<AllHeroPropertyEffect>();
    effect.fxPos = fxPos;
    effect.fx = fx;
    effect.property = property;
    effect.legalTargetType = legalTargetType;
    // Example: baseValue 5, deltaByLv 2 and levelIndex 3 give 11.
    effect.value = baseValue + deltaByLv*levelIndex;
    if( !MatchManager.instance.isQuickly )
    {
      // Only the four speed properties show text: a negative value shows the decrease text, a
      // positive one the increase text, and zero shows nothing.
      switch (property)
      {
        case HeroProperty.ACT_PER_HOUR:
      case HeroProperty.MOVE_PROBABILITY:
        case HeroProperty.RUN_SPEED:
      case HeroProperty.WALK_SPEED:
      Hero.allHeros.ForEach(h =>{
        if( effect.value < 0 )
        {
          MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.INVALID, "floating_text_dec_speed"));
        }
        else if( effect.value > 0 )
        {
          MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.CRITIAL, "floating_text_inc_speed"));
        }
        });
        break;
      default:
        break; 
      }
    }
  }
}
