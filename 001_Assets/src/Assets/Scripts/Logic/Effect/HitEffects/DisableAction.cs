/*
 * Makes the target ignore chosen damage kinds for a while. It attaches an ActionByDamageType
 * component to the target's match object, with the physical and magic flags set from the layout,
 * then hands that component, the effect prefab and a duration to a HeroComponentDisposer effect.
 */
using UnityEngine;

public class DisableAction : HitEffect
{
    private Layout_DisableAction _mLayout;
    public DisableAction()
    {

    }


    private Layout_DisableAction _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_DisableAction;
            }
            return _mLayout;
        }
    }

    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject fx
    {
        get { return _layout.fx; }
    }

    public int baseLifeTime
    {
        get { return _layout.baseLifeTime; }
    }

    public int deltaByLv
    {
        get { return _layout.deltaByLv; }
    }

    public bool disablePhyDamage
    {
        get { return _layout.disablePhyDamage; }
    }

    public bool disableMagicDamage
    {
        get { return _layout.disableMagicDamage; }
    }

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        // No miss or immunity check is made, so every call attaches a component.
        ActionByDamageType cps = target.matchObject.AddComponent<ActionByDamageType>();
		cps.isPhyLegal = !disablePhyDamage;
		cps.isMagicLegal = !disableMagicDamage;
		HeroComponentDisposer dis = target.AddEffect<HeroComponentDisposer>();
		dis.fx = fx;
		// Duration is in hundredths, e.g. 200 + 50 × levelIndex 2 gives 3.0.
		dis.time = (baseLifeTime + this.mHeroAction.levelIndex * deltaByLv) * 0.01f;
		dis.component = cps;
	}
}
