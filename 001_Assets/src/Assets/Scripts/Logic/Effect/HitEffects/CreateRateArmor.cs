/*
 * Adds a RateArmor effect to the target with a level-scaled rate and lifetime, the layout's
 * visuals, and the hero running the effect as actor. Discount is applied to neither value.
 */
using UnityEngine;

public class CreateRateArmor : HitEffect
{
    private Layout_CreateRateArmor _mLayout;

    public CreateRateArmor()
    {

    }


    private Layout_CreateRateArmor _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CreateRateArmor;
            }
            return _mLayout;
        }
    }

    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject armorFX
    {
        get { return _layout.armorFX; }
    }

    public int baseRate
    {
        get { return _layout.baseRate; }
    }

    public int rateByLv
    {
        get { return _layout.rateByLv; }
    }

    public int baseLifeTime
    {
        get { return _layout.baseLifeTime; }
    }

    public int lifeTimeByLv
    {
        get { return _layout.lifeTimeByLv; }
    }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        // A non-positive value is only logged; the armor is still created.
        if (baseRate <= 0 || rateByLv <= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "");
        }

        RateArmor armor = target.AddEffect<RateArmor>();
        // Rate is stored in ten-thousandths, so baseRate 2000 plus rateByLv 250 at levelIndex 2
        // gives 0.25.
        armor.rate = (baseRate + rateByLv * mHeroAction.levelIndex) * 0.0001f;
        // Lifetime is in hundredths, so 500 becomes 5.0.
        armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        armor.fxPos = fxPos;
        armor.armorFX = armorFX;
        armor.actor = mHero;

    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return base.IsApplicable(attacker,target);
    }
}
