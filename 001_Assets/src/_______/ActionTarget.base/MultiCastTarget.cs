/*
 * Hits the same target several times by repeating it in the list, Random(0, maxTimes) plus one
 * times, so at least once. A target carrying Unreachable yields an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiCastTarget : ActionTarget {
  Layout_MultiCastTarget _mLayout;
  Layout_MultiCastTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_MultiCastTarget;
      }
      return _mLayout;
    }
  }

  public int maxTimes {
    get {
      return _layout.maxTimes;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    int times = mHero.Random(0, maxTimes) + 1;
    if(target.GetComponent<Unreachable>() == null) {
      for(int i = 0; i < times; i++) {
        collaterals.Add(target);
      }
    }
    return collaterals;
  }
}
