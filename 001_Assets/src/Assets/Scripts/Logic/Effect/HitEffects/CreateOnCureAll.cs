/*
 * Adds an OnCure effect to the target. Its heal amount is computed once here from the level-scaled
 * base, the discount percentage, the attacker's magic weighted by c, and mHero's cure bonus.
 * Interval and duration come from the layout in hundredths.
 */
using UnityEngine;

public class CreateOnCureAll : HitEffect
{
    private Layout_CreateOnCureAll _mLayout;

    public CreateOnCureAll()
    {

    }



    private Layout_CreateOnCureAll _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CreateOnCureAll;
            }
            return _mLayout;
        }
    }

    public int lifeTime
    {
        get { return _layout.lifeTime; }
    }

    public int interval
    {
        get { return _layout.interval; }
    }

    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject cureFX
    {
        get { return _layout.cureFX; }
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

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        if (baseCure <= 0 || cureByLv <= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的治疗值应该为正！");
        }
        OnCure cureArmor = target.AddEffect<OnCure>();
        // Example: base 100, cureByLv 20, levelIndex 1, discount 100, magic 50, c 2000 and cure 10
        // give (120 + 10) × 1.1 = 143, rounded up.
        cureArmor.cure = Mathf.CeilToInt(((baseCure + cureByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1f));
        // Both times are divided by 100, so interval 50 and lifeTime 500 mean 0.5 and 5.0.
        cureArmor.interval = interval * 0.01f;
        cureArmor.time = lifeTime * 0.01f;
        cureArmor.fxPos = fxPos;
        cureArmor.fx = cureFX;


    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return base.IsApplicable(attacker,target);
    }
}
