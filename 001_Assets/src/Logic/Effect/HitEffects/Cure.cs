/*
 * Heals the target at once by a level-scaled base amount adjusted by discount, plus the attacker's
 * magic weighted by c, all multiplied by mHero's cure bonus. Targets are limited through a
 * LegalTargetTypeAdjust that is built on first use.
 */
using UnityEngine;

public class Cure : HitEffect
{
    private Layout_Cure _mLayout;
    private LegalTargetTypeAdjust _adjust;
    public Cure()
    {

    }


    private Layout_Cure _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Cure;
            }
            return _mLayout;
        }
    }

    public int baseCure
    {
        get { return _layout.baseCure; }
    }

    public int cureByLv
    {
        get { return _layout.cureByLv; }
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
            // Built once from legal on first use and then cached, so later changes to the layout's
            // legal value are not picked up.
            if (_adjust == null)
            {
                _adjust = new LegalTargetTypeAdjust(legal);
            }
            return _adjust;
        }
    }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        if (baseCure <= 0 || cureByLv <= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的治疗值应该为正");
        }
        // The result is rounded up, e.g. base 80, cureByLv 10, levelIndex 2, discount 50, magic
        // 100, c 1000 and cure 0 give 50 + 10 = 60.
        int health = Mathf.CeilToInt(((baseCure + cureByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1f));
        target.health += health;
        target.ShowAddHealth(health);
    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        // The legality check runs first and short-circuits the base check.
        return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker,target);
    }
}
