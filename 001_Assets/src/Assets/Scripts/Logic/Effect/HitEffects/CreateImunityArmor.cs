/*
 * Adds an ImunityArmor effect to the target and fills it from Layout_CreateImunityArmor: effect
 * position and prefab, the magic and physical flags, the no-duration and extended immunity
 * settings, and a level-scaled lifetime, with the hero running the effect recorded as actor.
 */
using UnityEngine;

public class CreateImunityArmor : HitEffect
{
    private Layout_CreateImunityArmor _mLayout;

    public CreateImunityArmor()
    {

    }

    private Layout_CreateImunityArmor _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_CreateImunityArmor;
            }
            return _mLayout;
        }
    }
    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject fx
    {
        get { return _layout.fx; }
    }

    public int baseLifeTime
    {
        get { return _layout.baseLifeTime; }
    }

    public int lifeTimeByLv
    {
        get { return _layout.lifeTimeByLv; }
    }

    public bool isMagic
    {
        get { return _layout.isMagic; }
    }

    public bool isPhy
    {
        get { return _layout.isPhy; }
    }


    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        ImunityArmor armor = target.AddEffect<ImunityArmor>();
        armor.fxPos = fxPos;
        armor.fx = fx;
        // Lifetime is stored in hundredths and does not use discount, e.g. 200 + 100 × levelIndex
        // 1 gives 3.0.
        armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        armor.isMagic = isMagic;
        armor.isPhy = isPhy;
        armor.isNoDuration = _layout.isNoDuration;
        armor.extImunity = _layout.extImunity;
        armor.actor = mHero;
    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return base.IsApplicable(attacker,target);
    }
}
