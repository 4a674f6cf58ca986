/*
 * Reads settings from a Layout_SpawnOnDieResurrect and, when spawned, adds an OnDieResurrect to
 * the hero whose chance and restored health grow with the ability level.
 */
using UnityEngine;

public class SpawnOnDieResurrect : SpawnPassiveAbility
{
  private Layout_SpawnOnDieResurrect _mLayout;
  
  private Layout_SpawnOnDieResurrect _layout
  {
    get
    {
      if( _mLayout == null )
      {
        // layout must be of this type; otherwise the cast gives null and every property throws.
        _mLayout = layout as Layout_SpawnOnDieResurrect;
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

  public int baseProbability
  {
    get
    {
      return _layout.baseProbability;
    }
  }

  public int probabilityByLv
  {
    get
    {
      return _layout.probabilityByLv;
    }
  }

  public int baseHealth
  {
    get
    {
      return _layout.baseHealth;
    }
  }
  
  public int HealthByLv
  {
    get
    {
      return _layout.HealthByLv;
    }
  }

  public int delay
  {
    get
    {
      return _layout.delay;
    }
  }

  public HeroAnimation spawnAnimation
  {
    get
    {
      return _layout.spawnAnimation;
    }
  }

  /*! 
   * 生成了被动技能对象，请在这里设置被动技能的属性
   */
  protected override void _Spawned()
  {
    OnDieResurrect resureect = matchObject.AddComponent<OnDieResurrect>();
    resureect.fxPos = fxPos;
    resureect.fx = fx;
    // Copied raw; OnDieResurrect reads delay in hundredths of a second.
    resureect.delay = delay;
    // Chance is out of 10000: baseProbability 2000 plus probabilityByLv 500 at levelIndex 2 gives
    // 3000. Health scales the same way.
    resureect.probability = baseProbability + probabilityByLv*levelIndex;
    resureect.health = baseHealth + HealthByLv*levelIndex;
    // OnDieResurrect only accepts this value through a setter and never exposes it back.
    resureect.onDieSpawnAnimation = spawnAnimation;
  }
}
