/*
 * Returns every hero in Hero.allHeros that IsConfirmTarget accepts relative to the target, in that
 * list's order, so the target is included only if it passes the same check.
 */
using System.Collections.Generic;

public class TeamTarget : ActionTarget {
  Layout_TeamTarget _mLayout;
  Layout_TeamTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_TeamTarget;
      }
      return _mLayout;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    Hero.allHeros.ForEach(h => {
      if(IsConfirmTarget(target, h)) {
        collaterals.Add(h);
      }
    }
    );
    return collaterals;
  }
}
