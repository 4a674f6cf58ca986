/*
 * Gives the target a shield effect that is either an OnDieLeechHurtArmor or a plain
 * LeechHurtArmor, chosen by the layout's isTriggerOnDie flag. It then sets the shield amount,
 * lifetime, visuals and actor from level-scaled layout values.
 */
using UnityEngine;

public class CreateLeechHurtArmor : HitEffect
{
    private Layout_CreateLeechHurtArmor _mLayout;

    public CreateLeechHurtArmor()
    {

    }


    private Layout_CreateLeechHurtArmor _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CreateLeechHurtArmor;
            }
            return _mLayout;
        }
    }

    public bool isTriggerOnDie
    {
        get { return _layout.isTriggerOnDie; }
    }

    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject armorFX
    {
        get { return _layout.armorFX; }
    }

    public int baseArmor
    {
        get { return _layout.baseArmor; }
    }

    public int armorByLv
    {
        get { return _layout.armorByLv; }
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
        // A zero or negative value only logs an error; the armor is still added.
        if (baseArmor <= 0 || armorByLv <= 0)
        {
            Log.Error("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的护盾值应该为正");
        }

        // Assigning OnDieLeechHurtArmor to a LeechHurtArmor variable requires it to derive from
        // that type, so both branches share the setup below.
        LeechHurtArmor armor = isTriggerOnDie ? target.AddEffect<OnDieLeechHurtArmor>() : target.AddEffect<LeechHurtArmor>();
        // Shield scales with discount as a percentage, e.g. (150 + 30 × 2) × 50 / 100 = 105.
        armor.armor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount / 100;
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
