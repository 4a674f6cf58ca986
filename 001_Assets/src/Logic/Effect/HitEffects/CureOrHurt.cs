/*
 * Uses one formula either to heal or to hurt. A target with the attacker's realTeamID is healed,
 * and any other target loses the same amount of health. The hurt path writes health directly, so
 * it skips Damage's dodge, crit, DefendEffect and interrupt handling, and it adds to mHero's
 * hurtOther total. Target legality comes from a cached LegalTargetTypeAdjust.
 */
using UnityEngine;

public class CureOrHurt : HitEffect
{
    private Layout_CureOrHurt _mLayout;
    private LegalTargetTypeAdjust _adjust;
    public CureOrHurt()
    {

    }


    private Layout_CureOrHurt _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CureOrHurt;
            }
            return _mLayout;
        }
    }

    public int baseCount
    {
        get { return _layout.baseCount; }
    }

    public int increaceByLv
    {
        get { return _layout.increaceByLv; }
    }

    public int c
    {
        get { return _layout.c; }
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
        if (baseCount <= 0 || increaceByLv <= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的basecount应该为正！");
        }

        // The team is decided by comparing realTeamID, separately from the legal setting checked
        // in IsApplicable.
        if (attacker.realTeamID == target.realTeamID)
        {
            int health = Mathf.CeilToInt(((baseCount + increaceByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1f));
            target.health += health;
            target.ShowAddHealth(health);
        }
        else
        {
            // Only the hurt path checks for magic or no-duration immunity and for death; healing
            // applies regardless.
            if (IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration) || target.state == HeroState.Death)
            {
                return;
            }

            // This is the heal amount negated, e.g. (100 + 25) × 100 × 0.01 with no magic or cure
            // bonus gives -125.
            int health = -Mathf.CeilToInt(((baseCount + increaceByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1f));
            target.health += health;
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.HealthDelta, health, true));
            }

            // health is negative here, so subtracting it adds the damage dealt to the total.
            mHero.dynamicData.other.hurtOther -= health;
        }

    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker,target);
    }


}
