/*
 * Reads settings from a Layout_SpawnImunityArmor and, when spawned, adds an ImunityArmor to the
 * hero, with the hero itself as actor and a lifetime that grows with level.
 */
using UnityEngine;

public class SpawnImunityArmor : SpawnPassiveAbility
{
  private Layout_SpawnImunityArmor _mLayout;
  
  private Layout_SpawnImunityArmor _layout
  {
    get
    {
      if( _mLayout == null )
      {
        _mLayout = layout as Layout_SpawnImunityArmor;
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

  public int baseLifeTime
  {
    get
    {
      return _layout.baseLifeTime;
    }
  }

  public int lifeTimeByLv
  {
    get
    {
      return _layout.lifeTimeByLv;
    }
  }
  
  public bool isMagic
  {
    get
    {
      return _layout.isMagic;
    }
  }

  public bool isPhy
  {
    get
    {
      return _layout.isPhy;
    }
  }

  public bool isNoDuration
  {
    get
    {
      return _layout.isNoDuration;
    }
  }

  /*! 
   * 生成了被动技能对象，请在这里设置被动技能的属性
   */
  protected override void _Spawned()
  {
    ImunityArmor armor = matchObject.AddComponent<ImunityArmor>();
    armor.fxPos = fxPos;
    armor.fx = fx;
    // Layout times are in hundredths of a second: baseLifeTime 300 plus lifeTimeByLv 50 at
    // levelIndex 2 gives 4 seconds.
    armor.lifeTime = (baseLifeTime + lifeTimeByLv*levelIndex)*0.01f;
    armor.isMagic = isMagic;
    armor.isPhy = isPhy;
    armor.isNoDuration = isNoDuration;
    // extImunity comes straight from the layout, without a wrapping property.
    armor.extImunity = _layout.extImunity;
    armor.actor = mHero;
  }
}
