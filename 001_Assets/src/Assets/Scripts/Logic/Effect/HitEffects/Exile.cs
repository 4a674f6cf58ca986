/*
 * Exiles the target by adding an Exiled effect with the layout's visuals, a level-scaled lifetime,
 * the hide flag and the hero running the effect. Outside quick mode it also shows an imprison or
 * exile status text.
 */
using UnityEngine;

public class Exile : HitEffect
{
    private Layout_Exile _mLayout;

    public Exile()
    {

    }

    private Layout_Exile _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Exile;
            }
            return _mLayout;
        }
    }

    public bool isImprison { get { return _layout.isImprison; } }

    public bool hideObject { get { return _layout.hideObject; } }

    public bool mustSuccess { get { return _layout.mustSuccess; } }

    public EffectPos fxPos { get { return _layout.fxPos; } }

    public GameObject fx { get { return _layout.fx; } }

    public int baseValue { get { return _layout.baseValue; } }

    public int deltaByLv { get { return _layout.deltaByLv; } }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        // A miss or an exile immunity cancels the effect only when mustSuccess is false; with
        // mustSuccess set, neither check can stop it.
        if ((_CheckMiss(target) || IsImunityArmor(target, ImunityTypeExt.Exile)) && mustSuccess == false)
        {
            return;
        }

        Exiled exiled = target.AddEffect<Exiled>();
        exiled.fx = fx;
        exiled.fxPos = fxPos;
        // Lifetime is in hundredths, e.g. 150 + 50 × 1 gives 2.0.
        exiled.lifeTime = (baseValue + deltaByLv * this.mHeroAction.levelIndex) * 0.01f;
        exiled.actor = mHero;
        exiled.hideObject = hideObject;
        // Quick mode skips only the floating text; the Exiled effect is added either way.
        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Status,
                isImprison ? "floating_text_imprison" : "floating_text_exile"));
        }
    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return base.IsApplicable(attacker,target);
    }
}
