/*
 * Builds a chain of heroes for one action. The picked target comes first, then each new link is
 * the nearest remaining valid hero to the last link. It stops once the chain holds chainedNumber
 * heroes or no candidates are left.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChainTarget : ActionTarget {
  Layout_ChainTarget _mLayout;
  Layout_ChainTarget _layout {
    get {
      if(_mLayout == null) {
        // The cast is cached on first use; if layout is not a Layout_ChainTarget it stays null and
        // is retried on each access.
        _mLayout = layout as Layout_ChainTarget;
      }
      return _mLayout;
    }
  }

  public int chainedNumber {
    get {
      return _layout.chainedNumber;
    }
  }

  public bool canBack {
    get {
      return _layout.canBack;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    collaterals.Add(target);
    Hero last = target;
    Hero find = null;
    float bestDis = float.MaxValue;
    List<Hero> heros = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h) && h != target);
    // Starting at 1 counts the target as the first link, so chainedNumber 3 adds at most two hops,
    // with no distance limit.
    for(int i = 1; i < chainedNumber; i++) {
      foreach(Hero hero in heros) {
        float distance = Vector3.Distance(hero.position, last.position);
        if(distance < bestDis) {
          find = hero;
          bestDis = distance;
        }
      }
      if(find != null) {
        heros.Remove(find);
        // Returning the previous link to the pool lets the chain bounce, e.g. A to B then back to
        // A when A is nearest to B.
        if(canBack) {
          heros.Add(last);
        }
        collaterals.Add(find);
        last = find;
        bestDis = float.MaxValue;
        find = null;
      }
      else {
        break;
      }
    }
    return collaterals;
  }
}
