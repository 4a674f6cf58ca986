/*
 * Hits only the target and tallies how often it has been picked. The tally lives in a LimitTimes
 * effect that is created on the first hit, carrying the caster's template id and maxTimes.
 * IsLegalTarget consults that effect before the base rules, and it can also exclude summoned
 * heroes.
 */
using System.Collections.Generic;

public class TimesTarget : ActionTarget {
  Layout_TimesTarget _mLayout;
  Layout_TimesTarget _layout {
    get {
      if(_mLayout == null) {
        _mLayout = layout as Layout_TimesTarget;
      }
      return _mLayout;
    }
  }

  public int maxTimes {
    get {
      return _layout.maxTimes;
    }
  }

  public bool isEnabledWithSummoned {
    get {
      return _layout.isEnabledWithSummoned;
    }
  }

  protected override List<Hero> _GetCollaterals(Hero target) {
    List<Hero> collaterals = new List<Hero>();
    if(target.GetComponent<Unreachable>() == null) {
      collaterals.Add(target);
      LimitTimes component = target.GetComponent<LimitTimes>();
      if(component == null) {
        component = target.AddEffect<LimitTimes>();
        component.tplID = mHero.dynamicData.tplID;
        component.maxCount = maxTimes;
      }
      // Counted on every pick, including the pick that created the effect.
      component.count++;
    }
    return collaterals;
  }

  public override bool IsLegalTarget(Hero target) {
    if(!isEnabledWithSummoned && target.GetComponent<Summoned>() != null) {
      return false;
    }
    LimitTimes component = target.GetComponent<LimitTimes>();
    if(component == null || component.IsLegalAttacker(mHero)) {
      return base.IsLegalTarget(target);
    }
    return false;
  }
}
