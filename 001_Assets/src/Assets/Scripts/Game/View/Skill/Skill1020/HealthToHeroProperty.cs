/*
 * Trades the caster's health for timed property buffs. It cuts the owning hero's health to
 * `healthRate` percent, at least 1, then adds one `HeroPropertyEffect` per configured entry to
 * this component's `matchObject`. The `target` argument is not read.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthToHeroProperty : HitEffect
{
    Layout_HealthToHeroProperty _mLayout;
    Layout_HealthToHeroProperty _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_HealthToHeroProperty;
            }
            return _mLayout;
        }
    }

    public int healthRate { get { return _layout.healthRate; } }

    public List<HeroPropertyData> propertyData { get { return _layout.propertyData; } }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int lifeTimeByLv { get { return _layout.lifeTimeByLv; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // For example, 800 health at rate 50 gives 400; 1 health at rate 50 gives 0, which is
        // raised to 1.
        int newValue = Mathf.Max(1, mHero.health * healthRate / 100);
        
        // 先改数值再计算 BUFF 效果数值
        mHero.health = newValue;

        float lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f;
        propertyData.ForEach(
            p =>
            {
                var effect = matchObject.AddComponent<HeroPropertyEffect>();
                effect.fxPos = p.fxPos;
                effect.fx = p.fx;
                effect.property = p.property;
                // Each entry scales by level on its own, e.g. baseValue 100, deltaByLv 10 and
                // level 3 give 130. All entries share the same lifetime.
                effect.value = p.baseValue + p.deltaByLv * mHeroAction.levelIndex;
                effect.lifeTime = lifeTime;
                effect.isDestroyWhenHeroDie = true;
            }
        );
    }

}
