/*
 * Picks count heroes at random from those IsConfirmTarget accepts, and repeats are allowed. With
 * one candidate and count 3, that hero appears three times; with no candidates the list is empty.
 */
using System.Collections.Generic;

public class CountTarget : ActionTarget {
  Layout_CountTarget _mLayout;
  Layout_CountTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_CountTarget;
      }
      return _mLayout;
    }
  }

  public int count {
    get {
      return _layout.count;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    List<Hero> heros = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h));
    if(heros.Count > 0) for(int i = 0; i < count; i++) {
        collaterals.Add(heros[mHero.Random(0, heros.Count)]);
      }
    return collaterals;
  }
}
