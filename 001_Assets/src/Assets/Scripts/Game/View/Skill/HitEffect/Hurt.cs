/*
 * Applies a level-scaled health change to the target, shows it as a floating HP number and adds
 * its size to the caster's `hurtOther` tally. It only accepts live targets that the layout's
 * legal-target rule allows.
 */
using UnityEngine;

/// <summary>
/// Hurt 和 Change 实现上接近，但语义不一样，Hurt表示伤害.
/// </summary>
public class Hurt : HitEffect
{
    Layout_Hurt _mLayout;
    Layout_Hurt _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Hurt;
            }
            return _mLayout;
        }
    }

    public int baseHurt { get { return _layout.baseHurt; } }
    public int hurtByLv { get { return _layout.hurtByLv; } }

    public LegalTargetType legal { get { return _layout.legal; } }

    LegalTargetTypeAdjust _adjust;
    /// <summary>
    /// Built once from `legal` on first use, then reused.
    /// </summary>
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

    /// <summary>
    /// The check only logs when either value is non-negative; the value is applied regardless.
    /// </summary>
    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (baseHurt >= 0 || hurtByLv >= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + '的' + name + "脚本，伤害值应该为负数");
        }

        // For example, baseHurt -100, hurtByLv -5 and level 3 give -115, so the target loses 115
        // health and `hurtOther` grows by 115.
        int value = baseHurt + hurtByLv * mHeroAction.levelIndex;
        target.health += value;

        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.HP, value, true));
        }

        mHero.dynamicData.other.hurtOther -= value;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
    }
}
