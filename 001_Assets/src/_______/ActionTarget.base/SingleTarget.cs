/*
 * Returns just the target in normal mode. If the layout and at least one HeroPropertyEffect on the
 * caster both allow switching to area mode, it instead returns every valid hero whose x lies
 * strictly within radius of the target's x.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleTarget : ActionTarget {
  Layout_SingleTarget _mLayout;
  Layout_SingleTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_SingleTarget;
      }
      return _mLayout;
    }
  }

  float _radius {
    get {
      // radius is stored in hundredths, so 200 means 2 units either side of the target.
      return _layout.radius * 0.01f;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    bool aoe = false;
    List<HeroPropertyEffect> herohalos = mHero.GetComponents<HeroPropertyEffect>();
    foreach(HeroPropertyEffect herohalo in herohalos) {
      aoe = aoe || herohalo.canChangeSingleToAoe;
    }
    if(aoe && _layout.canChangeSingleToAoe) {
      List<Hero> collaterals = new List<Hero>();
      System.Array.ForEach<Hero>(Hero.allHeros.ToArray(), h => {
        if(Mathf.Abs(h.position.x - target.position.x) < _radius && IsConfirmTarget(target, h)) {
          collaterals.Add(h);
        }
      }
      );
      return collaterals;
    }
    else if(target.GetComponent<Unreachable>() == null) {
      List<Hero> collaterals = new List<Hero>();
      collaterals.Add(target);
      return collaterals;
    }
    // In single mode, an Unreachable target gives an empty list.
    return new List<Hero>();
  }
}
