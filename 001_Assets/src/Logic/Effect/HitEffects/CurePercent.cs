/*
 * Heals the target by a percentage of its maxHealth, scaled by discount, for targets accepted by a
 * cached LegalTargetTypeAdjust.
 */
using UnityEngine;

public class CurePercent : HitEffect
{
    private Layout_CurePercent _mLayout;
    private LegalTargetTypeAdjust _adjust;
    public CurePercent()
    {

    }


    private Layout_CurePercent _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CurePercent;
            }
            return _mLayout;
        }
    }

    public int percent
    {
        get { return _layout.percent; }
    }

    public LegalTargetType legal
    {
        get { return _layout.legal; }
    }

    public LegalTargetTypeAdjust adjust
    {
        get
        {
            if (_adjust == null)
            {
                _adjust = new LegalTargetTypeAdjust(legal);
            }
            return _adjust;
        }
    }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        // Both factors are percentages and the product is rounded up, e.g. maxHealth 1000, percent
        // 10 and discount 50 give 50. There is no level scaling and no configuration check.
        int health = Mathf.CeilToInt(target.maxHealth * percent * 0.01f * discount * 0.01f);
        target.health += health;
        target.ShowAddHealth(health);
    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker,target);
    }
}
