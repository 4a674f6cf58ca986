/*
 * Silences the target: after the miss roll and the magic, no-duration and Silence immunity checks,
 * a live target gets a `Silenced` effect with a level-scaled lifetime and a floating text outside
 * quick mode.
 */
using UnityEngine;

public class Silence : HitEffect
{

    Layout_Silence _mLayout;
    Layout_Silence _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Silence;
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
        // The miss roll comes first, so it is drawn even for targets the later checks reject.
        if (_CheckMiss(target))
            return;

        if (IsImunityArmor(target, ImunityType.Magic))
            return;

        if (IsImunityArmor(target, ImunityType.NoDuration))
            return;

        if (IsImunityArmor(target, ImunityTypeExt.Silence))
            return;

        if (target.state == HeroState.DEAD)
            return;

        Silenced a = target.AddEffect<Silenced>();
        a.fxPos = fxPos;
        a.fx = fx;
        // Stored times 100. For example, base 200, deltaByLv 25 and level 4 give (200+100)*0.01 =
        // 3.
        a.lifeTime = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        a.actor = mHero;

        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.SKILL, "floating_text_silence"));
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
