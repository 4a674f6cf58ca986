/*
 * Slows the target down step by step and then freezes it. `_Apply` runs the miss roll and the
 * magic, no-duration and dead checks, then starts `_ToFreeze`. `_ToFreeze` ramps attack and move
 * speed effects from 0 to -10000 over the slow time, tinting the animation toward `HSV`. If the
 * target is still alive at the end, it removes the slow effects and FX and adds a `Frozen` effect
 * unless the target has Freeze immunity.
 */
using UnityEngine;
using System.Collections;

public class FreezeSlowly : HitEffect
{
    Layout_FreezeSlowly _mLayout;
    Layout_FreezeSlowly _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_FreezeSlowly;
            }
            return _mLayout;
        }
    }

    public EffectPos slowFXPos { get { return _layout.slowFXPos; } }
    public GameObject slowFX { get { return _layout.slowFX; } }

    public int slowTime { get { return _layout.slowTime; } }
    /// <summary>
    /// Layout value times 0.01, so 200 gives 2.
    /// </summary>
    float _slowTime { get { return slowTime * 0.01f; } }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int lifeTimeByLv { get { return _layout.lifeTimeByLv; } }

    public EffectPos fxPos { get { return _layout.fxPos; } }
    public GameObject fx { get { return _layout.fx; } }

    public Vector3 HSV { get { return _layout.HSV; } }

    public bool hideObject { get { return _layout.hideObject; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (_CheckMiss(target))
            return;

        if (IsImunityArmor(target, ImunityType.Magic))
            return;

        if (IsImunityArmor(target, ImunityType.NoDuration))
            return;

        if (target.state == HeroState.DEAD)
            return;

        StartCoroutine(_ToFreeze(target));
    }

    IEnumerator _ToFreeze(Hero target)
    {

        HeroPropertyEffect atkSpdEffect = target.AddEffect<HeroPropertyEffect>();
        // A lifetime of -1 keeps these effects until this coroutine destroys them; they are also
        // flagged to go when the hero dies.
        atkSpdEffect.lifeTime = -1;
        atkSpdEffect.property = HeroProperty.AttackSpeed;
        atkSpdEffect.value = 0;
        atkSpdEffect.isDestroyWhenHeroDie = true;

        HeroPropertyEffect moveSpdEffect = target.AddEffect<HeroPropertyEffect>();
        moveSpdEffect.lifeTime = -1;
        moveSpdEffect.property = HeroProperty.MoveSpeed;
        moveSpdEffect.value = 0;
        moveSpdEffect.isDestroyWhenHeroDie = true;

        int fxID = target.AddHeroFX(slowFX, slowFXPos);
        // The starting HSV, kept so the tint can blend from it toward the layout's `HSV`.
        Vector3 hsv = target.animationHSV;

        float time = 0;
        int value = 0;
        // With a slow time of 0 the loop never runs, so the target freezes at once and the ratio's
        // division is never reached. Death ends the ramp early.
        while (time < _slowTime && target.state != HeroState.DEAD)
        {
            time += MatchManager.instance.deltaTime;
            // For example, with a 2 slow time, at time 1 the value is -5000, and it reaches -10000
            // at the end.
            value = (int)Mathf.Lerp(0, -10000, time / _slowTime);    // 按速度减慢计算 当前时间除以总时间

            atkSpdEffect.value = value;
            moveSpdEffect.value = value;

            // Re-applies the animation speed from the target's `attackTimeScale` each frame.
            target.SetAnimationTimeScale(target.attackTimeScale);
            target.SetAnimationHSV(Vector3.Lerp(hsv, HSV, time / _slowTime));

            yield return null;

            // While any pause is active, the coroutine waits without adding `deltaTime`, so paused
            // time does not count toward the slow.
            while (HeroAction.isAnyPausing)
            {
                yield return null;
            }
        }

        // When the target died during the slow, nothing below runs: no FX removal and no freeze.
        if (target.state != HeroState.DEAD)
        {
            MatchBehavior.Destroy(atkSpdEffect);
            MatchBehavior.Destroy(moveSpdEffect);

            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFXDie(fxID));
            }

            // Freeze immunity is only checked here, so an immune target still goes through the
            // whole slow.
            if (!IsImunityArmor(target, ImunityTypeExt.Freeze))
            {
                _Frozen(target);
            }
        }
    }

    protected void _Frozen(Hero target)
    {
        Frozen a = target.AddEffect<Frozen>();
        // For example, base 300, lifeTimeByLv 20 and level 5 give 4.
        a.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        a.fxPos = fxPos;
        a.fx = fx;
        a.actor = mHero;
        a.HSV = HSV;
        a.hideObject = hideObject;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
