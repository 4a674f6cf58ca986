/*
 * Reads its settings from a Layout_SpawnActionWatch and, when spawned, gives the hero an
 * ActionWatch with the watched skill slot and the count.
 */
using UnityEngine;

public class SpawnActionWatch : SpawnPassiveAbility
{
  private Layout_SpawnActionWatch _mLayout;
  
  private Layout_SpawnActionWatch _layout
  {
    get
    {
      if( _mLayout == null )
      {
        // layout must be of this type; otherwise the cast gives null and the properties throw.
        _mLayout = layout as Layout_SpawnActionWatch;
      }
      return _mLayout;
    }
  }
  
  public SkillPos skillPos
  {
    get
    {
      // skillPos is read through the base layout type.
      return ((Layout_SpawnPassiveAbility)_layout).skillPos;
    }
  }

  public int maxCount
  {
    get
    {
      return _layout.maxCount;
    }
  }

  /*! 
   * 生成了被动技能对象，请在这里设置被动技能的属性
   */
  protected override void _Spawned()
  {
    ActionWatch aw = matchObject.AddComponent<ActionWatch>();
    aw.watchAction = skillPos;
    aw.maxCount = maxCount;
  }
}
