/*
 * Repeats the target chainedNumber minus one times because the loop starts at 1. chainedNumber 3
 * gives two entries, and 1 or less gives none; an Unreachable target also gives none.
 */
using System.Collections.Generic;

public class RepeatTarget : ActionTarget {
  Layout_RepeatTarget _mLayout;
  Layout_RepeatTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_RepeatTarget;
      }
      return _mLayout;
    }
  }

  public int chainedNumber {
    get {
      return _layout.chainedNumber;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    if(target.GetComponent<Unreachable>() == null) {
      for(int i = 1; i < chainedNumber; i++) {
        collaterals.Add(target);
      }
    }
    return collaterals;
  }
}
