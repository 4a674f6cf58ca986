/*
 * Bounces an effect from the target to the nearest unused valid hero within maxDistance of the
 * last hit, for ejectionTargetNumber bounces. The list can therefore reach ejectionTargetNumber
 * plus one entries. When nothing new is in range, it bounces back to the nearest earlier hit other
 * than the current one, as long as two heroes are already listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class EjectionTarget : ActionTarget {
  Layout_EjectionTarget _mLayout;
  Layout_EjectionTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_EjectionTarget;
      }
      return _mLayout;
    }
  }

  public int ejectionTargetNumber {
    get {
      return _layout.ejectionTargetNumber;
    }
  }

  public float maxDistance {
    get {
      return _layout.maxDistance;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    collaterals.Add(target);
    Hero last = target;
    Hero find = null;
    List<Hero> heros = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h) && h != target);
    for(int i = 0; i < ejectionTargetNumber; i++) {
      // Reset on each pass so every bounce is limited to maxDistance from the last hero; because
      // the test is <=, a later hero at equal distance wins.
      float bestDis = maxDistance;
      foreach(Hero hero in heros) {
        float distance = Vector3.Distance(hero.position, last.position);
        if(distance <= bestDis) {
          find = hero;
          bestDis = distance;
        }
      }
      if(find != null) {
        heros.Remove(find);
        collaterals.Add(find);
        last = find;
        find = null;
      }
      else if(collaterals.Count >= 2) {
        bestDis = float.MaxValue;
        foreach(Hero replay in collaterals) {
          if(replay == last) {
            continue;
          }
          float distance = Vector3.Distance(replay.position, last.position);
          if(distance < bestDis) {
            bestDis = distance;
            find = replay;
          }
        }
        if(find != null) {
          collaterals.Add(find);
          last = find;
          find = null;
        }
        else {
          Debug.LogError("Find ejection target error !!!!!");
        }
      }
      else {
        break;
      }
    }
    return collaterals;
  }
}
