/*
 * Puts a `Locked` effect on the target unless the miss roll succeeds or one of its armors grants
 * Lock immunity; the lock time grows with skill level.
 */
using UnityEngine;

/// <summary>
/// 锁定英雄效果. 无法使用技能，除技能和普通攻击.
/// </summary>
public class Lock : HitEffect
{
    Layout_Lock _mLayout;
    Layout_Lock _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Lock;
            }
            return _mLayout;
        }
    }

    public EffectPos fxPos { get { return _layout.fxPos; } }
    public GameObject fx { get { return _layout.fx; } }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int deltaByLv { get { return _layout.deltaByLv; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (!_CheckMiss(target) && !IsImunityArmor(target, ImunityTypeExt.Lock))
        {
            Locked a = target.AddEffect<Locked>();
            a.fxPos = fxPos;
            a.fx = fx;
            // Only the level term is divided by 100, with integer division. For example, base 3,
            // deltaByLv 50 and level 3 give 3 + 150/100 = 4.
            a.time = baseLifeTime + deltaByLv * mHeroAction.levelIndex / 100;
            a.actor = mHero;
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
