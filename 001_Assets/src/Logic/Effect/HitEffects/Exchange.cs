/*
 * Swaps the match-object positions of attacker and target with a level-scaled percentage chance,
 * unless the target is dead or has magic or no-duration immunity.
 */
using UnityEngine;
using System;

public class Exchange : HitEffect {
    private Layout_Exchange _mLayout;
    public Exchange()
    {

    }



    private Layout_Exchange _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Exchange;
            }
            return _mLayout;
        }
    }

    public int baseProbability { get { return _layout.baseProbability; } }

    public int probabilityByLv { get { return _layout.probabilityByLv; } }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        if (IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration)
            || target.state == HeroState.Death)
        {
            return;
        }

        // The chance is in percent, e.g. 30 + 10 × levelIndex 2 succeeds when the roll is under
        // 50.
        if (mHero.Random(0, 100) < baseProbability + probabilityByLv * this.mHeroAction.levelIndex)
        {
            // The temporary copy keeps the target's old position so it can be given to the
            // attacker.
            var temp = target.matchObject.position;
            target.matchObject.position = attacker.matchObject.position;
            attacker.matchObject.position = temp;
        }
    }

	public override bool IsApplicable(Hero attacker, Hero target) {
		return base.IsApplicable(attacker, target);
	}
}
