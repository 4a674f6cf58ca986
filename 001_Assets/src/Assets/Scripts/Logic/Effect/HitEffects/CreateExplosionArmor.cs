/*
 * Turns a hit into an ExplosionArmor effect on the target. _Apply reads shield, hurt, range,
 * duration and effect visuals from the Layout_CreateExplosionArmor layout, scales them by the
 * acting skill's levelIndex and the discount percentage, and copies them onto a newly added
 * effect. Every public property reads straight from _layout, so layout must already hold that
 * layout type before any of them is used.
 */
using UnityEngine;

public class CreateExplosionArmor : HitEffect
{
    private Layout_CreateExplosionArmor _mLayout;

    public CreateExplosionArmor()
    {

    }


    private Layout_CreateExplosionArmor _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CreateExplosionArmor;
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

    public GameObject explosionFX
    {
        get { return _layout.explosionFX; }
    }

    public float explosionDistance
    {
        get { return _layout.explosionDistance; }
    }

    public int baseArmor
    {
        get { return _layout.baseArmor; }
    }

    public int armorByLv
    {
        get { return _layout.armorByLv; }
    }

    public int baseHurt
    {
        get { return _layout.baseHurt; }
    }

    public int hurtByLv
    {
        get { return _layout.hurtByLv; }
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
        // A bad value is only logged; the effect is still created with whatever numbers result.
        if (baseArmor <= 0 || armorByLv <= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的护盾值应该为正");
        }

        if (baseHurt >= 0 || hurtByLv >= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的伤害值应该为负！");
        }

        ExplosionArmor armor = target.AddEffect<ExplosionArmor>();
        // Integer math multiplies before dividing, e.g. baseArmor 200, armorByLv 50, levelIndex 2,
        // discount 80 gives (200 + 100) × 80 / 100 = 240.
        armor.armor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount / 100;
        // Hurt is expected to be negative and truncates toward zero, so -200 at discount 90
        // becomes -180.
        armor.hurt = (baseHurt + hurtByLv * mHeroAction.levelIndex) * discount / 100;
        armor.fxPos = fxPos;
        armor.armorFX = armorFX;
        armor.explosionFX = explosionFX;
        armor.distance = explosionDistance;
        // Lifetime is configured in hundredths and ignores discount, so 300 plus 50 per level at
        // levelIndex 2 gives 4.0.
        armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        armor.actor = mHero;
    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return base.IsApplicable(attacker,target);
    }
}
