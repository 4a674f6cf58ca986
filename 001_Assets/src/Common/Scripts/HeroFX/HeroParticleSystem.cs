/*
 * Pauses and resumes the particle systems of a hero-bound object around the global pauses that
 * HeroAction announces. It subscribes only while HeroFX has a hero assigned. Before a pause it
 * pauses the systems that are playing, unless its hero is already pausing or is doing a super
 * action for the attacker's team. After the last pause ends it replays the paused systems.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

public class HeroParticleSystem : HeroFX
{
    protected DotaProxy _dotaProxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }

    protected override void _OnHeroClear()
    {
        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
    }

    protected override void _OnHeroReset()
    {
        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
    }

    void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (HeroAction.isAnyPausing)
            return;
        if (particleSystem != null)
        {
            // Only paused systems are replayed, so a system that stopped on its own is not
            // restarted.
            if (particleSystem.isPaused)
                particleSystem.Play(true);
        }
        else
        {
            ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in pss)
                if (ps.isPaused)
                    ps.Play();
        }
    }

    void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (mHero == null)
        {
            Debug.LogError("错误：mHero为空，但HeroAction_beforeAnyPause却存在：");
            return;
        }
        if (mHero.mAction != null && mHero.mAction.isPausing)
            return;
        if (mHero.mAction != null && mHero.mAction.isSuperAction
            && mHero.realTeamID == attacker.realTeamID)
            return;
        // Pause(true) and Play(true) also cover child systems; the per-child loops run only when
        // the root has no system of its own.
        if (particleSystem != null)
        {
            if (particleSystem.isPlaying)
                particleSystem.Pause(true);
        }
        else
        {
            ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in pss)
                if (ps.isPlaying)
                    ps.Pause();
        }
    }
}
