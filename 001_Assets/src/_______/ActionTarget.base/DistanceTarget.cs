/*
 * Collects every valid hero in a strip along x in front of the caster, from its own x out to
 * distance hundredths of a unit, so 150 reaches 1.5 units. Both ends count and y is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class DistanceTarget : ActionTarget {
  Layout_DistanceTarget _mLayout;
  Layout_DistanceTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_DistanceTarget;
      }
      return _mLayout;
    }
  }

  public int distance {
    get {
      return _layout.distance;
    }
  }

  float _distance {
    get {
      return distance * 0.01f;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    System.Array.ForEach<Hero>(Hero.allHeros.ToArray(), h => {
      // The side comes from isFacingRight, so a caster facing left checks the range below its own
      // x.
      if(mHero.isFacingRight && h.position.x >= mHero.position.x && h.position.x <= mHero.position.x + _distance || !mHero.isFacingRight && h.position.x <= mHero.position.x && h.position.x >= mHero.position.x - _distance) {
        if(IsConfirmTarget(target, h)) {
          collaterals.Add(h);
        }
      }
    }
    );
    return collaterals;
  }
}
