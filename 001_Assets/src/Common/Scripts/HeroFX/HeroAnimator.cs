/*
 * Freezes and resumes the Animator and Animation playback of a hero-bound object around the global
 * pauses that HeroAction announces. It subscribes to the static beforeAnyPause and afterAnyPause
 * events when HeroFX assigns a hero and unsubscribes when the hero is cleared, so a pooled object
 * only reacts while it is bound. Before a pause it disables its animators unless its own hero is
 * already pausing or is doing a super action for the attacker's team. After a pause it re-enables
 * them once no pause is still active.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

public class HeroAnimator : HeroFX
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
        // Returns early while another pause is still active, so nested pauses keep the animation
        // frozen until the last one ends.
        if (HeroAction.isAnyPausing)
            return;
        Animator animator = GetComponent<Animator>();
        // Child Animators are enabled only when the root has none; a root Animator leaves child
        // Animators untouched.
        if (animator != null)
        {
            animator.enabled = true;
        }
        else
        {
            Animator[] animators = GetComponentsInChildren<Animator>();
            foreach (Animator el in animators)
            {
                el.enabled = true;
            }
        }
        if (animation != null)
        {
            animation.enabled = true;
        }
        else
        {
            Animation[] animations = GetComponentsInChildren<Animation>();
            foreach (Animation el in animations)
            {
                el.enabled = true;
            }
        }
    }

    void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (mHero.mAction != null && mHero.mAction.isPausing)
            return;
        // A hero on the attacker's real team that is doing a super action keeps animating through
        // the pause.
        if (mHero.mAction != null && mHero.mAction.isSuperAction
            && mHero.realTeamID == attacker.realTeamID)
            return;
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = false;
        }
        else
        {
            Animator[] animators = GetComponentsInChildren<Animator>();
            foreach (Animator el in animators)
            {
                el.enabled = false;
            }
        }
        if (animation != null)
        {
            animation.enabled = false;
        }
        else
        {
            Animation[] animations = GetComponentsInChildren<Animation>();
            foreach (Animation el in animations)
            {
                el.enabled = false;
            }
        }
    }
}
