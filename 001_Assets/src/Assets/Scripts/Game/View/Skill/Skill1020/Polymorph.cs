/*
 * Turns the target into a sheep with a `Polymorphed` effect whose lifetime scales with level. Only
 * the miss roll and Polymorphed immunity can stop it here, and the base `IsApplicable` rule, live
 * targets only, applies.
 */
using UnityEngine;

public class Polymorph : HitEffect
{
    Layout_Polymorph _mLayout;
    Layout_Polymorph _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Polymorph;
            }
            return _mLayout;
        }
    }


    public SkeletonDataAsset sheepAnimation { get { return _layout.sheepAnimation; } }

    public int baseLiftTime { get { return _layout.baseLiftTime; } }
    public int deltaByLv { get { return _layout.deltaByLv; } }

    public GameObject fx { get { return _layout.fx; } }
    public EffectPos fxPos { get { return _layout.fxPos; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (_CheckMiss(target) || IsImunityArmor(target, ImunityTypeExt.Polymorphed))
        {
            return;
        }

        Polymorphed a = target.AddEffect<Polymorphed>();
        a.fxPos = fxPos;
        a.fx = fx;
        // Stored times 100. For example, base 200, deltaByLv 50 and level 2 give 3.
        a.lifeTime = (baseLiftTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        a.actor = mHero;
        a.PolymorphedAnimation = sheepAnimation;
    }

   


    
}
