/*
 * Damage that also heals the attacker by a share of the damage dealt, in parts per 10000.
 */
using UnityEngine;

public class VampareDamage : Damage
{
    private Layout_VampareDamage _mVLayout;
    /// <summary>
    /// 吸血伤害
    /// </summary>
    private Layout_VampareDamage _vLayout
    {
        get
        {
            if (_mVLayout == null)
            {
                _mVLayout = layout as Layout_VampareDamage;
            }
            return _mVLayout;
        }
    }

    public int baseRate
    {
		get { return _vLayout.baseRate; }
    }

    public int rateByLv
    {
		get { return _vLayout.rateByLv; }
    }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        deltaHealth = base._ApplyDamage(attacker, target, deltaHealth);
        if (deltaHealth < 0)
        {
            // With damage −200 and a rate of 2500, this gives −50, which raises mHero's health by
            // 50. Integer division drops remainders, so −3 gives 0.
            var deltaAttacker = (deltaHealth * (baseRate + rateByLv * mHeroAction.levelIndex)) / 10000;
            mHero.health -= deltaAttacker;
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.HealthUp, -deltaAttacker, false));
            }
        }
        // The target's damage is returned unchanged by the heal.
        return deltaHealth;
    }
}
