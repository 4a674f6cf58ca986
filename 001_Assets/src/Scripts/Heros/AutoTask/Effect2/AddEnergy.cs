/*
 * Changes a hero's energy by a level-scaled amount, in one of two modes chosen by affectTarget.
 * When it is false, the component listens to its action's afterAttack and adds energy to the
 * attacker after each attack; when true, IsApplicable lets the action apply it to each target
 * through _Apply, scaled by the hit's discount percentage.
 */
using System.Collections.Generic;
using UnityEngine;



public class AddEnergy : HitEffect
{
    private Layout_AddEnergy _mLayout;
    /// <summary>
    /// Caches the cast of the shared layout; a null result is cast again on the next access.
    /// </summary>
    private Layout_AddEnergy _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_AddEnergy;
            }
            return _mLayout;
        }
    }

    public bool affectTarget
    {
        get { return _layout.affectTarget; }
    }

    public int baseEnergy
    {
        get { return _layout.baseEnergy; }
    }

    

    public int energyByLv
    {
        get { return _layout.energyByLv; }
    }

    protected override void _Awake()
    {
        base._Awake();

        // Subscribing only in attacker mode pairs with the unsubscribe in _Destroy, which checks
        // the same flag.
        if(!affectTarget)
        {
            mHeroAction.afterAttack += mHeroAction_afterAttack;
        }
    }

    private void mHeroAction_afterAttack(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // No discount is used here: baseEnergy 10, energyByLv 5 and levelIndex 2 always add 20.
        attacker.energy += baseEnergy + energyByLv * mHeroAction.levelIndex;
    }

    protected override void _Destroy()
    {
        if(!affectTarget)
        {
            mHeroAction.afterAttack -= mHeroAction_afterAttack;
        }

        base._Destroy();
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Integer math truncates: (10 + 5 × 2) × 50 / 100 = 10.
        int delta = (baseEnergy + energyByLv * mHeroAction.levelIndex) * discount / 100;

        // Only drains get a floating number; quick mode skips the display, but the energy still
        // changes.
        if(delta < 0 && !MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, 
                FloatTextType.Reduce, 
                delta, 
                false));
        }
        

         target.energy += delta;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return affectTarget && base.IsApplicable(attacker, target);
    }
}
