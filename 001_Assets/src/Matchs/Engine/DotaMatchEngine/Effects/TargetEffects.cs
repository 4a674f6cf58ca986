/*
 * Effects that decide through IsLegalAttacker who may target a hero, from refusing everyone to
 * capping one attacker template. The summon effect also ends the summoned hero on a timer, when
 * its order completes, or together with its summoner.
 */
using UnityEngine;

public class LimitTimes : TargetEffect
{
    public int tplID;
    public int count;
    public int maxCount = 1;

    protected override void _Start()
    {
        base._Start();
		_isDestroyWhenHeroDie = false;
    }

    public override bool IsLegalAttacker(Hero attacker)
    {
        // Other templates always pass, while the matching template passes only below maxCount:
        // with maxCount 1, count 0 is allowed and count 1 is refused.
        return attacker.dynamicData.tplID != tplID || count < maxCount;
    }
}
public class Summoned : TargetEffect
{
    public Hero actor;
	public bool isDefenseMode;
	public float duration;
	public GameObject summonFX;
	public EffectPos summonPos;
    protected override void _Start()
    {
        base._Start();
		_isDestroyWhenHeroDie = false;
		// In defense mode the summon dies with its actor, and IsLegalAttacker refuses every
		// attacker.
		if(isDefenseMode)
		{
			actor.die += OnActorDie;
		}
		if(duration > 0)
		{
			WaitForSuperAction.Do(this, duration, _Dispose);
		}
		_dotaProxy.onCurrentOrderOver += HandleonHeroOrderOver;
		mHero.state = HeroState.Move;
		mHero.AddHeroFX(summonFX, summonPos);
    }
	void HandleonHeroOrderOver ()
	{
		Destroy(this);
	}
	void _Dispose()
	{
		Destroy(this);
	}
    protected override void _Destroy()
    {
		if (_dotaProxy != null) _dotaProxy.onCurrentOrderOver -= HandleonHeroOrderOver;
		mHero.SummonDie();
        base._Destroy();
    }

    void OnActorDie()
    {
        if (mHero.state != HeroState.Die)
        {
            mHero.SummonDie();
            Destroy(this);
        }
    }
	
	public override bool IsLegalAttacker (Hero attacker)
	{
		return !isDefenseMode;
	}
}
public class Unreachable : TargetEffect
{
    public override bool IsLegalAttacker(Hero attacker)
    {
        return false;
    }
}
