/*
 * Returns every hero IsConfirmTarget accepts whose type is in the layout's heroType list; an empty
 * list matches nobody.
 */
using System.Collections.Generic;

public class TypeTarget : ActionTarget {
  Layout_TypeTarget _mLayout;
  Layout_TypeTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_TypeTarget;
      }
      return _mLayout;
    }
  }

  public List<HeroType> heroType {
    get {
      return _layout.heroType;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    Hero.allHeros.ForEach(h => {
      if(heroType.Exists((item) => item == h.type) && IsConfirmTarget(target, h)) {
        collaterals.Add(h);
      }
    }
    );
    return collaterals;
  }
}
