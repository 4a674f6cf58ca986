/*
 * Base for skill hit effects: each subclass reads its tuning from the shared `layout` and
 * overrides `_Apply`, and usually also `IsApplicable`. `Apply` returns at once for a null target.
 * When `delay` is positive it starts a coroutine that waits, adds the hit FX and runs `_Apply`
 * only if the attacker is still alive. Otherwise it adds the FX and runs `_Apply` immediately.
 * Subclasses share the level-based miss roll `_CheckMiss`, the immunity scans over the target's
 * `ImunityArmor` components and the lazily cached `HeroAction`/`Hero` of this GameObject, which
 * `_Destroy` clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 攻击的效果.
/// </summary>
public class HitEffect : MatchBehavior
{
    /// <summary>
    /// Subtracted from the level gap for skill slots 3 and 4 in `_CheckMiss`, so these slots need a
    /// gap 20 or 40 larger before a miss becomes possible.
    /// </summary>
    const int SKILL_3_ADDITION = 20;
    const int SKILL_4_ADDITION = 40;

    public Layout_HitEffect layout;

    public GameObject unitHitFX { get { return layout.unitHitFX; } }

    public EffectPos hitFxPos { get { return layout.hitFxPos; } }

    /// <summary>
    /// The layout stores the delay times 100, so a layout value of 50 gives 0.5. Any positive
    /// result sends `Apply` through `_DelayApply`.
    /// </summary>
    public float delay { get { return layout.delay * 0.01f; } }

    HeroAction _mHeroAction;
    /// <summary>
    /// Fetched from this GameObject on first use and cached until `_Destroy`.
    /// </summary>
    protected HeroAction mHeroAction
    {
        get
        {
            if (_mHeroAction == null)
            {
                _mHeroAction = GetComponent<HeroAction>();
            }
            return _mHeroAction;
        }
    }

    Hero _mHero;
    /// <summary>
    /// Read from `mHeroAction` on first use, so a `HeroAction` must sit on the same GameObject.
    /// </summary>
    protected Hero mHero
    {
        get
        {
            if (_mHero == null)
            {
                _mHero = mHeroAction.mHero;
            }
            return _mHero;
        }
    }

    protected override void _Destroy()
    {
        _mHeroAction = null;
        _mHero = null;

        base._Destroy();
    }

    /// <summary>
    /// 实现攻击效果.
    /// </summary>
    /// <param name="attacker">攻击者.</param>
    /// <param name="target">目标武将.</param>
    public void Apply(Hero attacker, Hero target, int discount)
    {
        if (target == null)
        {
            return;
        }

        if (delay > 0)
        {
            StartCoroutine(_DelayApply(attacker, target, discount));
        }
        else
        {
            if (unitHitFX != null)
            {
                target.AddHeroFX(unitHitFX, hitFxPos, attacker);
            }
            _Apply(attacker, target, discount);
        }
    }

    /// <summary>
    /// True if any `ImunityArmor` on the target reports immunity, false when it has none. Once one
    /// armor says yes, `||` short-circuits and the rest are not asked.
    /// </summary>
    protected bool IsImunityArmor(Hero target, ImunityType type = ImunityType.None)
    {
        bool ret = false;

        var armors = target.GetComponents<ImunityArmor>();
        foreach (var a in armors)
        {
            ret = ret || a.IsImunity(type);
        }

        return ret;
    }

    protected bool IsImunityArmor(Hero target, ImunityTypeExt type)
    {
        bool ret = false;

        var armors = target.GetComponents<ImunityArmor>();
        foreach (var a in armors)
        {
            ret = ret || a.IsImunity(type);
        }

        return ret;
    }

    /// <summary>
    /// The FX is still added after the wait even if the attacker died meanwhile; only `_Apply` is
    /// skipped in that case.
    /// </summary>
    IEnumerator _DelayApply(Hero attacker, Hero target, int discount)
    {
        yield return WaitForSuperAction.Do(this, delay);

        if (unitHitFX != null)
        {
            target.AddHeroFX(unitHitFX, hitFxPos, attacker);
        }

        if (attacker.state != HeroState.DEAD)
        {
            _Apply(attacker, target, discount);
        }
    }

    /// <summary>
    /// Empty by default, so a plain `HitEffect` only shows its hit FX.
    /// </summary>
    protected virtual void _Apply(Hero attacker, Hero target, int discount)
    {
    }

    /// <summary>
    /// Miss roll. The level gap is the target's `levelIndex` minus the skill's, reduced by 20/40
    /// for slots 3/4, and other slots leave it 0. A positive gap gives hitRate = 1000/(gap+10) with
    /// integer division: gap 10 gives 50, gap 1 gives 90. A gap of 0 or below keeps hitRate 100.
    /// </summary>
    protected bool _CheckMiss(Hero target)
    {
        int levelDelta = 0;

        switch (mHeroAction.skillPos)
        {
            case SkillPos.Common:
            case SkillPos.SkillUnitPos1:
            case SkillPos.SkillUnitPos2:
                levelDelta = target.dynamicData.levelIndex - mHeroAction.levelIndex;
                break;
            case SkillPos.SkillUnitPos3:                    // 3和4技能等级的差值命中率要下降一些
                levelDelta = target.dynamicData.levelIndex - mHeroAction.levelIndex - SKILL_3_ADDITION;
                break;
            case SkillPos.SkillUnitPos4:
                levelDelta = target.dynamicData.levelIndex - mHeroAction.levelIndex - SKILL_4_ADDITION;
                break;
        }

        int hitRate = 100;
        if (levelDelta > 0)
        {
            hitRate = 1000 / (levelDelta + 10);
        }

        // A miss happens when the draw falls under 100 - hitRate, e.g. under 50 for a hit rate of
        // 50. The "miss" text is only pushed outside quick mode.
        if (mHero.Random(0, 100) < 100 - hitRate)
        {
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.BUFF, "floating_text_miss"));
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Base rule: only live targets qualify.
    /// </summary>
    public virtual bool IsApplicable(Hero attacker, Hero target)
    {
        return target.state != HeroState.DEAD;
    }

    /// <summary>
    /// Folds `value` through every `ActionPropertyEffect` on this GameObject in turn, each getting
    /// the previous result; with none, `value` comes back unchanged.
    /// </summary>
    public int Change(HeroProperty property, int value)
    {
        var aps = GetComponents<ActionPropertyEffect>();

        foreach (var ap in aps)
        {
            value = ap.Change(property, value);
        }

        return value;
    }

    /// <summary>
    /// The GameObject's name, used by `Hurt` in its configuration error log.
    /// </summary>
    public string name
    {
        get
        {
            return gameObject.name;
        }
    }

}
