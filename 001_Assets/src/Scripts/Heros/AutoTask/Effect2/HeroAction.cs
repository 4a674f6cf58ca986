/*
 * Base for a hero's skill component. It gathers the HitEffect components beside it, tracks whether
 * the skill is running or pausing, and drives an attack as nested coroutines. Do picks targets and
 * hands them to the match with PushAction, while Do(targets) and CoroutineDo run DoWrapper.
 * DoWrapper cancels the hero's current action, faces the first target and runs AttackWrapper,
 * which fires the before and after events around the subclass's Attack. Inside Attack, ApplyEffect
 * records hits with PushEffects, and the list overload applies every applicable HitEffect target
 * by target. All timed waits go through WaitForSuperAction, which honours pauses and forceQuit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class HeroAction : MatchBehavior
{
    private Layout_HeroAction _aHeroAction;
    /// <summary>
    /// Looks up the Layout_HeroAction on the same GameObject once and caches it; most properties
    /// below read straight from it.
    /// </summary>
    public Layout_HeroAction layout
    {
        get
        {
            if(_aHeroAction == null)
            {
                _aHeroAction = gameObject.GetComponent<Layout_HeroAction>();
            }

            return _aHeroAction;
        }
    }

    /// <summary>
    /// Filled in _Start and emptied in _Destroy; IsSuperRunning, isAnyRunning, isAnyPausing and
    /// isOppPausing scan it, so an action counts only between those two calls.
    /// </summary>
    protected static List<HeroAction> _allHeroActions = new List<HeroAction>();

    /// <summary>
    /// Instance events fire for this action only; the static Any events fire for every action, and
    /// the super variants only for actions with isSuperAction set.
    /// </summary>
    public delegate void HeroActionDetailedEventHandler(Hero attacker, List<Hero> targets, HeroAction action);
    public static event HeroActionDetailedEventHandler beforeAnyAttack;
    public event HeroActionDetailedEventHandler beforeAttack;

    public static event HeroActionDetailedEventHandler afterAnyAttack;
    public event HeroActionDetailedEventHandler afterAttack;

    public static event HeroActionDetailedEventHandler beforeAnySuperAttack;
    public static event HeroActionDetailedEventHandler afterAnySuperAttack;

    public static event HeroActionDetailedEventHandler beforeAnyPause;
    public static event HeroActionDetailedEventHandler afterAnyPause;

    private List<HitEffect> _hitEffects;
    private Damage _damageEffect;
    private float _hitDelay;
    private List<HitEffect> _otherHitEffects;

    

    private HeroAnimation _heroAnimation = HeroAnimation.idle;
    public HeroAnimation mHeroAnimation
    {
        get { return _heroAnimation; }
    }

    public SkillPos skillPos
    {
        get { return layout.skillPos; }
    }

    public bool isSuperAction
    {
        get { return layout.isSuperAction; }
    }

    public float superScale
    {
        get { return layout.superScale; }
    }

    public bool hightlightTarget
    {
        get { return layout.hightlightTarget; }
    }

    
    /// <summary>
    /// The layout value is in hundredths: 150 becomes 1.5.
    /// </summary>
    private float _pauseWait
    {
        get { return layout.pauseWait * 0.01f; }
    }

    public bool canCancelOther
    {
        get { return layout.canCancelOther; }
    }

    public bool canBeCanceled
    {
        get { return layout.canBeCanceled; }
    }

    public bool canBeSilended
    {
        get { return layout.canBeSilended; }
    }

    public bool canBeReplaced
    {
        get { return layout.canBeReplaced; }
    }

    public bool canReplaced
    {
        get { return layout.canReplaced; }
    }

    public int lowestGrade
    {
        get { return layout.lowestGrade; }
    }

    public static bool IsSuperRunning(int teamID)
    {
        // Compares teamID, whereas isOppPausing compares realTeamID.
        return _allHeroActions.Exists(p=>p.isSuperAction && p.isRunning && p.mHero.teamID == teamID);
    }

    public GameObject attackFX
    {
        get { return layout.attackFX; }
    }

    public EffectPos attackFXPos
    {
        get { return layout.attackFXPosition; }
    }

    public bool attackFXOnTarget
    {
        get { return layout.attackFXOnTarget; }
    }

    public AudioClip attackSFX
    {
        get { return layout.attackSFX; }
    }

    protected float _attackFXDelay
    {
        get { return layout.attackFXDelay * 0.01f; }
    }

    protected float _attackSFXDelay
    {
        get { return layout.attackSFXDelay; }
    }

    public GameObject hitFX
    {
        get { return layout.hitFX; }
    }

    public float CD
    {
        get { return layout.CD;  }
    }

    public int maxPreferredCount
    {
        get { return layout.maxPreferredCount; }
    }

    public bool canPreferredSameHero
    {
        get { return layout.canPreferredSameHero; }
    }

    public bool isCastMode
    {
        get { return layout.isCastMode; }
    }

    public Damage damageEffect
    {
        get { return _damageEffect; }
    }

    public float hitDelay
    {
        get { return _hitDelay; }
    }

    public static bool isAnyRunning
    {
        get { return _allHeroActions.Exists(p => p.isRunning); }
    }

    public static bool isAnyPausing
    {
        get { return _allHeroActions.Exists(p => p.isPausing); }
    }

    /// <summary>
    /// True while an action of a hero on another real team is inside its pause window.
    /// </summary>
    public bool isOppPausing
    {
        get{ return _allHeroActions.Exists(p => p.mHero.realTeamID != mHero.realTeamID && p.isPausing); }
    }

    private bool _isRunning;
    public bool isRunning
    {
        get { return _isRunning; }
    }

    private bool _isPausing;
    public bool isPausing
    {
        get { return _isPausing; }
    }
    
    private int _levelIndex;
    public int levelIndex
    {
        get { return _levelIndex; }
    }

    private int _level;
    public int level
    {
        get { return _level; }
    }
    
    private Hero _hero;
    public Hero mHero
    {
        get { return _hero;  }
    }

    private ActionTarget _actionTarget;
    public ActionTarget actionTarget
    {
        get
        {
            if (_actionTarget == null)
            {
                _actionTarget = this.GetComponent<ActionTarget>();
            }

            return _actionTarget;
        }
    }

    private TargetAI _targetAI;
    public TargetAI mTargetAI
    {
        get
        {
            if(_targetAI == null)
            {
                _targetAI = this.GetComponent<TargetAI>();
            }

            return _targetAI;
        }
    }

    protected override void _Start()
    {
        _allHeroActions.Add(this);

        _hitEffects = GetComponents<HitEffect>();
        // Damage is kept apart for damageEffect, but _hitEffects still contains it, so
        // _ApplySingleEffect applies it with the rest.
        _damageEffect = _hitEffects.Find(it => it is Damage) as Damage;
        _otherHitEffects = _hitEffects.FindAll(it => !(it is Damage));
        // _hitDelay ends as the largest delay among the effects, or 0 if none is positive;
        // _ApplyEffect waits this long after its last target.
        _hitEffects.ForEach(it => { if (it.delay > _hitDelay) { _hitDelay = it.delay; } });
        
        
        // The owning hero is the Hero on the parent match object; its death sets forceQuit.
        _hero = matchObject.parent.GetComponent<Hero>();
        mHero.die += mHero_die;

        // A negative skill position reads slot 0.
        int index = (int)skillPos;
        if(index < 0)
        {
            index = 0;
        }
        // level is the stored skill level clamped at 0, and levelIndex is one less, also clamped:
        // level 3 gives levelIndex 2, level 0 gives 0, and a slot past the array end gives 0 for
        // both.
        _level = mHero.dynamicData.skillLvs.Length <= index ? 0 : Mathf.Max(0, mHero.dynamicData.skillLvs[index]);
        _levelIndex = mHero.dynamicData.skillLvs.Length <= index ? 0 : Mathf.Max(0, mHero.dynamicData.skillLvs[index] - 1);

        _heroAnimation = layout.mHeroAnimation;
    }

    

    private void mHero_die()
    {
        forceQuit = true;
    }

    protected override void _Destroy()
    {
        if(mHero != null)
        {
            mHero.die -= mHero_die;
        }
        _allHeroActions.Remove(this);

        base._Destroy();
    }

    /// <summary>
    /// Not serialized by Unity. It is set when the hero dies and when a new DoWrapper on the same
    /// hero starts, and cleared at the start of DoWrapper. Waits whose canForceQuit is true check
    /// it.
    /// </summary>
    [NonSerialized]
    public bool forceQuit = false;
    

    public IEnumerator CoroutineDo()
    {
        if (mHero.state == HeroState.Forbitted || mHero.state == HeroState.Frozen)
        {
            yield break;
        }

        mHero.randomIndex = 0;

        // In cast mode the target count is random: maxPreferredCount 3 calls Random(1, 4), and any
        // value below 1 still calls Random(1, 2). Otherwise exactly maxPreferredCount targets are
        // requested.
        int count = (isCastMode) ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;

        List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
        // With no preferred targets nothing runs.
        if (targets.Count > 0)
        {
            yield return StartCoroutine(DoWrapper(targets));
        }
    }
    
    public void Do()
    {
        // A replay does not start actions from here.
        if(mHero.dotaProxy.isReplay)
        {
            return;
        }
        
        // Unlike CoroutineDo, this also refuses a dead hero.
        if (mHero.state == HeroState.Forbitted || mHero.state == HeroState.Frozen || mHero.state == HeroState.Dead)
        {
            return;
        }

        int count = (isCastMode) ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;

        List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
        if (targets.Count > 0)
        {
            // Does not attack here: the match receives this action, its targets and the hero's
            // current randomIndex.
            MatchManager.instance.match.PushAction(this, targets, mHero.randomIndex);
            
        }
    }

    /// <summary>
    /// Returns at once; the attack proceeds as a coroutine on this component.
    /// </summary>
    public void Do(List<Hero> targets)
    {
        StartCoroutine(DoWrapper(targets));
    }

    protected  IEnumerator DoWrapper(List<Hero> targets)
    {
        // In tutorial mode a super skill of the player's hero waits until the time scale rises
        // above 0.0001 before going on.
        if(mHero.dotaProxy.type == DotaType.Toturial && isSuperAction && mHero.isMine)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.SuperSkill);

            while(Time.timeScale < 0.0001f)
            {
                yield return null;
            }
        }

        if (isSuperAction)
        {
            //记录

            if (mHero.isRealMine)
            {
                // Records the frame, health and energy of the player's own hero before the energy
                // is spent.
                mHero.dotaProxy.process.mine.Find(p => p.tplID == mHero.baseData.tplID).frameData.Add(
                    new FrameDataProcess()
                    {
                        frame = MatchManager.instance.frame, 
                        hp = mHero.health,
                        mp = (short)mHero.energy
                    });
            }
            // A super action spends all of the hero's energy, whichever side owns the hero.
            mHero.energy = 0;
        }
        
        if(mHero.mAction != null)
        {
            // Interrupts the hero's current action, whose force-quittable waits then end early.
            mHero.mAction.forceQuit = true;
        }
        
        mHero.state = HeroState.ActionPreparing;

        // Cleared after the line above, so that if mAction is this same action its flag does not
        // stay set.
        forceQuit = false;

        //面向目标
        if (targets.Count > 0)
        {
            // Turns only when the first target is on the other side of the hero; equal x never
            // turns.
            if (targets[0].matchObject.position.x > mHero.matchObject.position.x && !mHero.isFacingRight)
            {
                mHero.TurnFace(true);
            }
            else if (targets[0].matchObject.position.x < mHero.matchObject.position.x && mHero.isFacingRight)
            {
                mHero.TurnFace(true);
            }
        }

        yield return StartCoroutine(AttackWrapper(targets));

        // The multi-cast text needs a completed cast-mode attack on more than one target.
        if(!forceQuit && isCastMode && targets.Count > 1 && !MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(mHero, 
                FloatTextType.Message, 
                "floating_text_multi_cast", 
                targets.Count.ToString()));
        }

        if (mHero.heroAnimation == HeroAnimation.attack)
        {
            Debuger.LogWarning(mHero.name + " waiting ");
        }

        // Holds the coroutine until the hero's attack animation ends, so the state is not restored
        // while it still plays.
        while (mHero.heroAnimation == HeroAnimation.attack)
        {
            yield return null;
        }

        // Returns to Normal only if nothing else changed the state or became mAction in the
        // meantime.
        if(mHero.state == HeroState.ActionPreparing && mHero.mAction == null)
        {
            mHero.state = HeroState.Normal;
        }

        Debuger.Log(mHero.name + " unlocked ");
    }

    protected IEnumerator AttackWrapper(List<Hero> targets)
    {
        // While set, this action counts for IsSuperRunning and isAnyRunning.
        _isRunning = true;

        if (beforeAnyAttack != null)
        {
            beforeAnyAttack(mHero, targets, this);
        }

        if (beforeAnySuperAttack != null && isSuperAction)
        {
            beforeAnySuperAttack(mHero, targets, this);
        }

        if (!string.IsNullOrEmpty(actionFX))
        {
            _attackFXIDs.Add(mHero.AddHeroFX(actionFX, EffectPos.root, null, true));
        }

        // The FX and SFX coroutines start without being waited on, so they run alongside Attack
        // and may still be pending when it ends.
        if (attackFX != null)
        {
           StartCoroutine(_PlayAttackFX(targets));
        }

        if (attackSFX != null)
        {
           StartCoroutine(_PlayAttackSFX());
        }

        yield return StartCoroutine(Attack(targets));

        // FX removal is sent to the frame data only outside quick mode, but the id list is cleared
        // in both modes so ids never carry into the next attack.
        if(_attackFXIDs.Count > 0)
        {
            if(!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFXDie(_attackFXIDs.ToArray()));
            }
            _attackFXIDs.Clear();
        }


        // Cleared before the after events, so handlers see the action as no longer running; they
        // fire instance afterAttack first, then afterAnyAttack, then afterAnySuperAttack.
        _isRunning = false;

        if (afterAttack != null)
        {
            afterAttack(mHero, targets, this);
        }

        if (afterAnyAttack != null)
        {
            afterAnyAttack(mHero, targets, this);
        }

        if (afterAnySuperAttack != null && isSuperAction)
        {
            afterAnySuperAttack(mHero, targets, this);
        }


    }


    private IEnumerator _PreparePause(List<Hero> targets)
    {
        // Waits while any opposing action is pausing, so the two teams' pause windows do not
        // overlap.
        while (isOppPausing)
        {
            yield return null;
        }

        _isPausing = true;

        if (beforeAnyPause != null)
        {
            beforeAnyPause(mHero, targets, this);
        }

        Debuger.Log("-----------" + name + " Pause " +  Time.time);

        // forceQuit can end the pause window early.
        yield return StartCoroutine(WaitForSuperAction(_pauseWait, true));

        _isPausing = false;

        if(afterAnyPause != null)
        {
            afterAnyPause(mHero, targets, this);
        }


    }

    protected void _SuperActionPause(List<Hero> targets)
    {
        

        if (isSuperAction)
        {
            // Pauses only for super actions of the player's own hero, or of the other side when
            // oppCanPauseMyTeam allows it.
            if (mHero.isRealMine || mHero.dotaProxy.oppCanPauseMyTeam)
            {
                StartCoroutine(_PreparePause(targets));
            }
        }
    }

    protected virtual IEnumerator _PlayAttackFX(List<Hero> targets)
    {
        // The FX delay is in hundredths; a quit during the wait cancels the FX.
        yield return StartCoroutine(WaitForSuperAction(_attackFXDelay, true));
        if (!forceQuit)
        {
            _AddAttackFX(targets);
        }
    }

    protected IEnumerator _PlayAttackSFX()
    {
        // A quit during the wait cancels the sound.
        yield return StartCoroutine(WaitForSuperAction(_attackSFXDelay, true));
        if (!forceQuit)
        {
            _AddSFX(attackSFX);
        }
    }

    protected void _AddSFX(AudioClip sfx)
    {
        if(!MatchManager.instance.isQuickly && attackSFX != null)
        {
            MatchManager.instance.PushFrameData(new FSFX(sfx));
        }
    }

    protected void _AddAttackFX(List<Hero> targets)
    {
        if (attackFXOnTarget)
        {
            // Adds one FX per target, or one on the hero; each id goes into _attackFXIDs so
            // AttackWrapper removes them after Attack.
            targets.ForEach(h => _attackFXIDs.Add(h.AddHeroFX(attackFX, attackFXPos, null, true)));
        }
        else
        {
            _attackFXIDs.Add(mHero.AddHeroFX(attackFX, attackFXPos, null, true));
        }
    }

    protected abstract IEnumerator Attack(List<Hero> targets);
    

    private string actionFX = string.Empty;

    public Hero ConfirmTarget(Hero target)
    {
        // A replay reads the target recorded in the live run. Live play swaps a dead target for
        // the AI's preferred one and records it. Push and pop must happen in the same order in
        // both runs for the records to line up.
        if(mHero.dotaProxy.isReplay)
        {
            target = MatchManager.instance.match.PopConfirmTarget(mHero);
        }
        else
        {
            if (target.state == HeroState.Dead)
            {
                target = mTargetAI.GetPreferredTarget();
            }

            MatchManager.instance.match.PushConfirmTarget(mHero, target);
        }

        return target;
    }

    public List<Hero> ConfirmTargets(List<Hero> targets)
    {
        List<Hero> result = new List<Hero>();
        // Live play drops dead targets and records the filtered list, which may be empty; a replay
        // pops that list instead.
        if(mHero.dotaProxy.isReplay)
        {
            result = MatchManager.instance.match.PopConfirmTargets(mHero);
        }
        else
        {
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].state != HeroState.Dead)
                {
                    result.Add(targets[i]);
                }
            }

            MatchManager.instance.match.PushConfirmTargets(mHero, result);
        }
        
        return result;
    }

    public void ApplyEffect(Hero target)
    {
        // magnify 100 means full strength; it reaches each HitEffect as its discount percentage.
        ApplyEffect(target, 100, false);
    }

    public void ApplyEffect(Hero target, bool isForce)
    {
        ApplyEffect(target,100,isForce);
    }

    public void ApplyEffect(Hero target, int magnify)
    {
        ApplyEffect(target, magnify, false);
    }

    public void ApplyEffect(Hero target, int magnify, bool isForce)
    {
        // Nothing is shown or recorded once the current order is over, or during a replay.
        if(mHero.dotaProxy.isCurrentOrderOver)
        {
            return;
        }

        if(mHero.dotaProxy.isReplay)
        {
            return;
        }

        // The hit FX goes on the chosen target only, even when collaterals are added below.
        target.AddHeroFX(hitFX, EffectPos.root, null, true);

        List<Hero> targets;

        // isForce limits the hit to this target; otherwise actionTarget.GetCollaterals decides the
        // full list.
        if (isForce)
        {
           List<Hero> temp = new List<Hero>();
            temp.Add(target);
            targets = temp;
            // Effects are not applied here; the match receives the list, magnify and randomIndex.
            MatchManager.instance.match.PushEffects(this, targets, magnify, mHero.randomIndex);
        }
        else
        {
            targets = actionTarget.GetCollaterals(target);
            MatchManager.instance.match.PushEffects(this, targets, magnify, mHero.randomIndex);
        }
        
    }

    public void ApplyEffect(List<Hero> targets, int magnify)
    {
        // Starts applying in the background and returns at once.
        StartCoroutine(_ApplyEffect(targets, magnify));
    }

    protected virtual IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
    {
        if(actionTarget is MultiCastTarget && targets.Count > 1 && !MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(mHero,
               FloatTextType.Message,
               "floating_text_multi_cast",
               targets.Count.ToString()));
        }

        for (int i = 0; i < targets.Count; ++i)
        {
            // Stops mid-list if the current order ends between hits.
            if(mHero.dotaProxy.isCurrentOrderOver)
            {
                break;
            }

            _ApplySingleEffect(mHero, targets[i], magnify);

            // canForceQuit is false, so each interval runs out even after forceQuit and the hit
            // sequence is not cut short.
            yield return StartCoroutine(WaitForSuperAction(actionTarget.mHitInterval, false));
        }

        if (_hitDelay > 0)
        {
            // A final wait for the longest HitEffect delay found in _Start.
            yield return StartCoroutine(WaitForSuperAction(_hitDelay, false));
        }

    }

    /// <summary>
    /// Same steps as the base _ApplyEffect but not virtual, so calling it always runs this sequence
    /// even when _ApplyEffect is overridden.
    /// </summary>
    protected IEnumerator _ParentApplyEffect(List<Hero> targets, int magnify)
    {
        if (actionTarget is MultiCastTarget && targets.Count > 1 && !MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(mHero,
               FloatTextType.Message,
               "floating_text_multi_cast",
               targets.Count.ToString()));
        }

        for (int i = 0; i < targets.Count; ++i)
        {
            if (mHero.dotaProxy.isCurrentOrderOver)
            {
                break;
            }

            _ApplySingleEffect(mHero, targets[i], magnify);

            yield return StartCoroutine(WaitForSuperAction(actionTarget.mHitInterval, false));
        }

        if (_hitDelay > 0)
        {
            yield return StartCoroutine(WaitForSuperAction(_hitDelay, false));
        }
    }

    protected virtual void _ApplySingleEffect(Hero attacker, Hero target, int discount)
    {
        // Each HitEffect, Damage included, is checked on its own, and the discount is passed
        // unchanged.
        foreach (var item in _hitEffects)
        {
            if (item.IsApplicable(attacker, target))
            {
                item.Apply(attacker, target, discount);
            }
        }   
    }
    
    public bool IsLegalAttack(Hero target)
    {
        // The checks below run in order, and the first one that fails returns false.
        if(!IsBasicLegal(target))
        {
            return false;
        }

        // useLegalAI switches target validation from actionTarget to the legal AI; only one of
        // them is consulted.
        if (mTargetAI.useLegalAI)
        {
            if (!mTargetAI.legalAI.IsLegal(mHero, target))
            {
                return false;
            }
        }
        else
        {
            if (!actionTarget.IsLegalTarget(target))
            {
                return false;
            }
        }

        // An action without hit effects never has a legal target; otherwise at least one effect
        // must apply to this target.
        if (_hitEffects.Count < 1)
        {
            return false;
        }

        bool isLegal = false;

        for (int i = 0; i < _hitEffects.Count; i++)
        {
            if (_hitEffects[i].IsApplicable(mHero, target))
            {
                isLegal = true;
                break;
            }
        }

        if (!isLegal)
        {
            return false;
        }

        List<TargetEffect> targetEffects = target.GetComponents<TargetEffect>();

        // Any TargetEffect on the target can veto this attacker.
        foreach (var item in targetEffects)
        {
            if (!item.IsLegalAttacker(mHero))
            {
                return false;
            }
        }
        
        return true;
    }

    private bool IsBasicLegal(Hero target)
    {
        if (target == null) { return false; }
        // A frozen attacker has no legal targets at all.
        if (mHero.state == HeroState.Frozen) { return false; }

        return true;

    }

    public virtual List<Hero> GetAllLegalTargets()
    {
        // Runs every hero through the full legality checks.
        return Hero.allHeros.FindAll(p => IsLegalAttack(p));
    }


    protected IEnumerator WaitForSuperAction(float delay, bool canForceQuit = true)
    {
        float time = 0;
        while (true)
        {
            // Yields before the first check, so even a zero delay takes one frame.
            yield return null;
            if (forceQuit && canForceQuit)
            {
                break;
            }

            // While any action is pausing the clock stands still, except that a super action keeps
            // counting as long as no opposing action pauses.
            if (!isAnyPausing || (isSuperAction && !isOppPausing))
            {
                // Time scales with the hero's animation speed: delay 0.5 with deltaTime 0.4 ends
                // on the second frame at scale 1 (0.8), and on the third at scale 0.5 (0.6).
                time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
                if (time > delay)
                {
                    break;
                }
            }
        }
    }

    protected IEnumerator WaitForSuperAction(float delay, Action<Hero> action, Hero hero, bool canForceQuit = true)
    {
        yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));

        // The callback runs when the wait finished normally, or always when canForceQuit is false.
        if(!canForceQuit || !forceQuit)
        {
            action(hero);
        }
    }

    protected IEnumerator WaitForSuperAction(float delay, Action<List<Hero>> action, List<Hero> heroes,  bool canForceQuit = true)
    {
        yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));

        if (!canForceQuit || !forceQuit)
        {
            action(heroes);
        }
    }
    
    protected IEnumerator WaitForSuperAction(float delay, Action action, bool canForceQuit = true)
    {
        yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));

        if (!canForceQuit || !forceQuit)
        {
            action();
        }
    }

    protected MatchObject _BuildMFX(GameObject fx)
    {
        MatchObject go = new MatchObject(fx);
        // Placed at the hero's current position.
        go.position = mHero.position;

        return go;
    }

    protected void _BuildDMoveEffect(GameObject fx, Vector3 position, params object[] args)
    {
        // Quick mode skips building the visual entirely.
        if(MatchManager.instance.isQuickly)
        {
            return;
        }

        int fxID = MatchManager.instance.fxID;

        MatchManager.instance.PushFrameData(new FMFXBirth(fxID, this, fx, position, args));
    }

    /// <summary>
    /// Ids of the FX created by the current attack; AttackWrapper clears them after each Attack.
    /// </summary>
    private List<int> _attackFXIDs = new List<int>(); 

}
