/*
 * Hit effect that petrifies a target. It does nothing on a miss, on a dead target, or when the
 * target is immune to magic, no-duration or InPetrifaction effects. Otherwise it gives the caster
 * mHero a timed Defence bonus and puts InPetrifaction on the target for the same duration. Layout
 * values come from a cached cast of layout.
 */
using UnityEngine;
using PureMVC.Patterns;


/// <summary>
/// 石化
/// </summary>
public class ToPetrifaction : HitEffect
{
    private Layout_ToPetrifaction _mLayout;
    /// <summary>
    /// 石化效果
    /// </summary>
    private Layout_ToPetrifaction _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_ToPetrifaction;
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
	public Vector3 HSV {
		get { return _layout.HSV; }
	}
    public int baseLifeTime
    {
		get { return _layout.baseLifeTime; }
    }
    public int deltaByLv
    {
		get { return _layout.deltaByLv; }
    }
    public int baseDefense 
    {
		get { return _layout.baseDefense; }
    }
    public int defenseByLv
    {
		get { return _layout.defenseByLv; }
    }
    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (!_CheckMiss(target))
        {
            if (IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration) || IsImunityArmor(target, ImunityTypeExt.InPetrifaction))
            {
                return;
            }
            if (target.state == HeroState.Dead)
            {
                return;
            }
            // The Defence bonus is added to mHero, not to the target.
            HeroPropertyEffect he = mHero.AddEffect<HeroPropertyEffect>();
            // Layout durations are in hundredths of a second. Base 300 plus 50 per level at level
            // 2 gives (300 + 100) × 0.01 = 4 s, and the petrification below uses the same value.
            he.lifeTime = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
            he.property = HeroProperty.Defence;
            he.value = baseDefense + defenseByLv * mHeroAction.levelIndex;
            he.isDestroyWhenHeroDie = true;

            InPetrifaction ip = target.AddEffect<InPetrifaction>();
			ip.fxPos = fxPos;
			ip.fx = fx;
			ip.HSV = HSV;
            ip.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
            ip.actor = mHero;
        }
    }
    
    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
}
