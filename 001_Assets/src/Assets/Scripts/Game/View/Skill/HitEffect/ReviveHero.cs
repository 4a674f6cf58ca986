/*
 * Revives a dead target. It sets its health, forces the IDLE state, makes its animation fully
 * opaque again and plays the RestoreVital animation.
 */
using UnityEngine;

public class ReviveHero : HitEffect
{
    Layout_ReviveHero _mLayout;
    Layout_ReviveHero _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_ReviveHero;
            }
            return _mLayout;
        }
    }

    public int baseHealth { get { return _layout.baseHealth; } }
    public int healthByLv { get { return _layout.healthByLv; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // 与程序约定 baseHealth<0代表最大血量
        Log.Debug("----------> 复活英雄" );
        // For example, baseHealth 200, healthByLv 20 and level 5 give 300 health.
        target.SetHealth(baseHealth < 0 ? target.maxHealth : baseHealth + healthByLv * mHeroAction.levelIndex);
        target.SetState(HeroState.IDLE, true);
        // Only alpha is reset to 1; the other color channels stay as they were.
        Color c = target.animationColor;
        c.a = 1f;
        target.SetAnimationColor(c);
        target.SetAnimation(HeroAnimation.RestoreVital);
    }

    /// <summary>
    /// Unlike the base rule, only dead targets qualify.
    /// </summary>
    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return target.state == HeroState.DEAD;
    }

}
