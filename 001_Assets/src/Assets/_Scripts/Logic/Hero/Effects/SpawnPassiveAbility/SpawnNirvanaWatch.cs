/*
 * Copies settings from a Layout_SpawnNirvanaWatch into a new NirvanaWatch on the hero when
 * spawned.
 */
using UnityEngine;

public class SpawnNirvanaWatch : SpawnPassiveAbility
{
  private Layout_SpawnNirvanaWatch _mLayout;
  
  private Layout_SpawnNirvanaWatch _layout
  {
    get
    {
      if( _mLayout == null )
      {
        _mLayout = layout as Layout_SpawnNirvanaWatch;
      }
      return _mLayout;
    }
  }

  protected override void _Spawned()
  {
    NirvanaWatch w = matchObject.AddComponent<NirvanaWatch>();
    w.isMagic = _layout.isMagic;
    // Copied raw; NirvanaWatch converts lifeTime and the healing amount from hundredths when a
    // Nirvana starts.
    w.lifeTime = _layout.lifeTime;
    w.maxAttackNum = _layout.maxAttackNum;
    w.maxCount = _layout.maxCount;
    w.baseHealty = _layout.baseHealty;
    w.deltaHealtyByLv = _layout.deltaHealtyByLv;
    w.levelIndex = levelIndex;
    w.fx = _layout.fx;
    w.hideObject = _layout.hideObject;
  }
}
