/*
 * Puts a `HeroLocked` effect on the target unless the miss roll succeeds or the target has
 * LockHero immunity. The lock time grows with level, and the base `IsApplicable` rule, live
 * targets only, applies.
 */
using UnityEngine;

/// <summary>
/// 无法准备技能，可施放技能不会施放
/// </summary>
public class LockHero : HitEffect
{
	Layout_LockHero _mLayout;
	Layout_LockHero _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = layout as Layout_LockHero;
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
		if (!_CheckMiss(target) && !IsImunityArmor(target, ImunityTypeExt.LockHero))
		{
			HeroLocked a = target.AddEffect<HeroLocked>();
			a.fxPos = fxPos;
			a.fx = fx;
			// Stored times 100. For example, base 200, deltaByLv 50 and level 2 give 3.
			a.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex)*0.01f;
			a.actor = mHero;
		}
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
	
}
