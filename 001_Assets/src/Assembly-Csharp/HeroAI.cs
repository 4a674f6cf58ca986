/*
 * Drives a hero's per-frame movement in the match. It starts disabled, is enabled when the hero's
 * spawned event fires, and is disabled again on the proxy's time-out. Each update passes a chain
 * of guards and then finds the nearest opponent. With no opponent it waits; otherwise it turns to
 * face the opponent, edges away from a crowding teammate, and either walks toward the opponent or
 * enters the ready state, raising readyForBattle. ExitOut runs a coroutine that grants health and
 * energy, walks the hero toward positive x and then sends DOTA_NEXT.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class HeroAI : MatchBehavior
{
    public event System.Action walkToBattle;
    public event System.Action readyForBattle;
    /// <summary>
    /// The on-field test in _OnUpdate uses the literal 17.5 instead of this constant, so both must
    /// change together.
    /// </summary>
    public const float BATTLE_HALF_WIDTH = 17.5f;
    private SimpleAI _actionAI;
    private bool _isOuting;
    /// <summary>
    /// Per-frame step applied on x, y and z while staggering away from a teammate.
    /// </summary>
    private Vector3 _teamerSpace = new Vector3(0.1f, 0.1f, 0.1f);
    /// <summary>
    /// A teammate closer than this in 3D counts as crowding.
    /// </summary>
    private float _teamerSpaceMagnitude = 1f;
    /// <summary>
    /// Depth limit, both positive and negative, at which the stagger direction flips.
    /// </summary>
    private int _bandlineZ = 10;
    /// <summary>
    /// Sign, 1 or -1, that flips each time the band line is reached.
    /// </summary>
    private int _bandDirect = 1;
    private Hero _mHero;
    /// <summary>
    /// Hysteresis, so that a hero level with its opponent does not turn every frame.
    /// </summary>
    private float _turnFaceDelta = 0.5f;
    private Type[] _lockStateEffects;
    protected DotaProxy _dotaProxy;
    protected Hero mHero
    {
        get
        {
            if (this._mHero == null)
            {
                this._mHero = base.GetComponent<Hero>();
            }
            return this._mHero;
        }
    }
    private int _bandQueue
    {
        get
        {
            // At zero or below, the hero steps toward negative z and yields to teammates with a
            // higher queue; above zero, it steps toward positive z and yields to teammates with a
            // lower queue.
            return this._bandDirect * this.mHero.queue;
        }
    }
    protected override void _Awake()
    {
        this._lockStateEffects = new Type[] { typeof(Locked), typeof(Silenced), typeof(Stunned), typeof(InPetrifaction) };
        this.mHero.spawned += new Hero.HeroDataEventHandler(this.mHero_spawned);
        this._dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (this._dotaProxy != null)
        {
            this._dotaProxy.onDotaTimeOut += new System.Action(this._dotaProxy_onDotaTimeOut);
        }
        // Stays off until the spawned handler enables it, so no update runs before spawn.
        base.enabled = false;
        this._actionAI = base.GetComponent<SimpleAI>();
    }

    private void _dotaProxy_onDotaTimeOut()
    {
        base.enabled = false;
    }

    private void mHero_spawned(Hero hero)
    {
        base.enabled = true;
    }

    protected override void _Destroy()
    {
        this.mHero.spawned -= new Hero.HeroDataEventHandler(this.mHero_spawned);
        if (this._dotaProxy != null)
        {
            this._dotaProxy.onDotaTimeOut -= new System.Action(this._dotaProxy_onDotaTimeOut);
            this._dotaProxy = null;
        }
        this._mHero = null;
    }

    protected override void _OnUpdate()
    {
        // The guards run in order and any one skips the whole frame: no proxy or game over,
        // walking out, dying, QTE pause, confusion, dazed, mid-attack, a lock effect, victory,
        // unreachable, or any action pausing.
        if (this._dotaProxy == null || this._dotaProxy.isGameOver)
        {
            return;
        }
        if (this._isOuting)
        {
            return;
        }
        if (this.mHero.state == HeroState.Dying)
        {
            return;
        }
        if (MatchManager.instance.match.isQtePause)
        {
            return;
        }
        if (this.mHero.state == HeroState.Confusion)
        {
            return;
        }
        if (this.mHero.state == HeroState.Dazed)
        {
            return;
        }
        if (this.mHero.heroAnimation == HeroAnimation.Attack)
        {
            return;
        }
        if (this.mHero.ExistStateEffect(this._lockStateEffects))
        {
            return;
        }
        if (this.mHero.state == HeroState.Victory)
        {
            return;
        }
        if (this.mHero.GetComponent<Unreachable>() != null)
        {
            return;
        }
        if (HeroAction.isAnyPausing)
        {
            return;
        }
        Hero nearOpp = this.mHero.GetNearOpp();
        if (nearOpp == null)
        {
            this._WaitOut();
            return;
        }
        bool shouldTurn = false;
        if (this.mHero.isFacingRight)
        {
            // Example: facing right at x 3 with the opponent at 2.4, the hero turns because 3 >
            // 2.9; at x 2.8 it does not.
            shouldTurn = (this.mHero.matchObject.position.x > nearOpp.matchObject.position.x + this._turnFaceDelta);
        }
        else
        {
            shouldTurn = (this.mHero.matchObject.position.x < nearOpp.matchObject.position.x - this._turnFaceDelta);
        }
        if (shouldTurn)
        {
            this.mHero.TurnFace(true);
        }
        Hero nearTeamer = this._CheckNearTeamer();
        if (nearTeamer != null)
        {
            this._StaggerTeamer(nearTeamer);
        }
        if (this.mHero.CanDoSuperAction())
        {
            this.mHero.SetEnergy();
        }
        // When a pre-action can run, the hero becomes ready at once and skips all movement this
        // frame.
        if (this._actionAI.CanDoPreAction())
        {
            this._ReadyForBattle();
            return;
        }
        int actionRange = Mathf.Max(this._actionAI.GetActionRange(), this.mHero.attackDistance);
        // Action ranges are in hundredths, so the x gap is scaled by 100: a gap of 2.5 gives 250,
        // which is inside a range of 300.
        bool inRange = Mathf.Abs(this.mHero.matchObject.position.x - nearOpp.matchObject.position.x) * 100f < (float)actionRange;
        bool onField = this.mHero.position.x > -17.5f && this.mHero.position.x < 17.5f;
        if (inRange && onField && this.mHero.isSuperMove)
        {
            this.mHero.isSuperMove = false;
        }
        // When in range and on the field with a crowding teammate, neither branch runs, so only
        // the stagger moves the hero this frame.
        if (!inRange || !onField)
        {
            this._WalkToBattle(nearOpp);
        }
        else if (nearTeamer == null)
        {
            this._ReadyForBattle();
        }
    }

    private void _WaitOut()
    {
        // Only heroes whose isRealMine is true are turned right and set to waiting.
        if (this.mHero.isRealMine)
        {
            if (!this.mHero.isFacingRight)
            {
                this.mHero.TurnFace(true);
            }
            if (this.mHero.state != HeroState.WaitingForBattle)
            {
                this.mHero.state = HeroState.WaitingForBattle;
            }
        }
    }

    private void _ReadyForBattle()
    {
        // The tutorial notification goes out only while isHeroApproach is false, and the flag is
        // then set; an order other than 0, 1 or 2 keeps AppearTime.Begin.
        if (!this._dotaProxy.isHeroApproach)
        {
            this._dotaProxy.isHeroApproach = true;
            AppearTime time = AppearTime.Begin;
            switch (this._dotaProxy.order)
            {
                case 0:
                    time = AppearTime.Begin;
                    break;

                case 1:
                    time = AppearTime.Battle1;
                    break;

                case 2:
                    time = AppearTime.Battle2;
                    break;
            }
            object[] body = new object[] { time, 1 };
            Facade.Instance.SendNotification("SHOW_DOTA_TOTURIAL", body);
        }
        this.mHero.SetEnergy();
        if (this.mHero.state == HeroState.Running || this.mHero.state == HeroState.Invalid)
        {
            this.mHero.state = HeroState.WaitingForBattle;
        }
        // Fires on every frame these conditions hold, not only on the transition into waiting.
        if (this.mHero.state == HeroState.WaitingForBattle && !this.mHero.actionAI.enabled && (this.readyForBattle != null))
        {
            this.readyForBattle();
        }
    }

    private void _WalkToBattle(Hero nearOpp)
    {
        if (this.mHero.heroAnimation != HeroAnimation.Walk)
        {
            this.mHero.SetAnimation(HeroAnimation.Walk, true);
            this.mHero.SetAnimationTimeScale(this.mHero.moveTimeScale);
        }
        // walkToBattle is raised only on the transition into Running.
        if (this.mHero.state != HeroState.Running)
        {
            this.mHero.state = HeroState.Running;
            if (this.walkToBattle != null)
            {
                this.walkToBattle();
            }
        }
        // Speed is moveSpeed × 1.3 × the base move distance; the step is scaled by the match's
        // deltaTime and applied along the facing direction only.
        float speed = (this.mHero.moveSpeed * 1.3f) * this.mHero.baseData.moveDistance;
        float d = speed * MatchManager.instance.deltaTime;
        Vector3 position = this.matchObject.position;
        if (this.mHero.isFacingRight)
        {
            position.x += d;
        }
        else
        {
            position.x -= d;
        }
        this.matchObject.position = position;
    }

    private Hero _CheckNearTeamer()
    {
        Hero nearTeamer = null;
        // Find returns the first match in Hero.allHeros order, skipping dying heroes and the hero
        // itself.
        if (this._bandQueue <= 0)
        {
            nearTeamer = Hero.allHeros.Find(delegate (Hero h) {
                return ((((h.realTeamID == this.mHero.realTeamID) && (h != this.mHero)) && (h.state != HeroState.Dying)) && ((h.queue > this.mHero.queue) && (Vector3.Distance(h.matchObject.position, this.mHero.matchObject.position) < this._teamerSpaceMagnitude)));
            });
        }
        else
        {
            nearTeamer = Hero.allHeros.Find(delegate (Hero h) {
                return ((((h.realTeamID == this.mHero.realTeamID) && (h != this.mHero)) && (h.state != HeroState.Dying)) && ((h.queue < this.mHero.queue) && (Vector3.Distance(h.matchObject.position, this.mHero.matchObject.position) < this._teamerSpaceMagnitude)));
            });
        }
        return nearTeamer;
    }

    private void _StaggerTeamer(Hero nearTeamer)
    {
        if (this.mHero.state != HeroState.Running)
        {
            this.mHero.state = HeroState.Running;
            if (this.walkToBattle != null)
            {
                this.walkToBattle();
            }
        }
        if (this._bandQueue <= 0)
        {
            Vector3 pos = this.mHero.matchObject.position;
            // If the next step would pass -_bandlineZ, the direction flips and the hero stays put
            // this frame; the flipped _bandQueue sign makes the next frame search the other queue
            // side and step the other way. Example: -9.95 minus 0.1 is -10.05, which is below -10.
            if ((pos.z - this._teamerSpace.z) < -this._bandlineZ)
            {
                this._bandDirect *= -1;
            }
            else
            {
                if (this.mHero.isFacingRight)
                {
                    pos.x += this._teamerSpace.x;
                }
                else
                {
                    pos.x -= this._teamerSpace.x;
                }
                pos.y -= this._teamerSpace.y;
                pos.z -= this._teamerSpace.z;
            }
            this.mHero.matchObject.position = pos;
        }
        else
        {
            Vector3 pos = this.mHero.matchObject.position;
            // Mirror of the negative case: a z of 9.95 plus 0.1 exceeds 10, so the direction
            // flips.
            if ((pos.z + this._teamerSpace.z) > this._bandlineZ)
            {
                this._bandDirect *= -1;
            }
            else
            {
                if (this.mHero.isFacingRight)
                {
                    pos.x += this._teamerSpace.x;
                }
                else
                {
                    pos.x -= this._teamerSpace.x;
                }
                pos.y += this._teamerSpace.y;
                pos.z += this._teamerSpace.z;
            }
            this.mHero.matchObject.position = pos;
        }
    }

    public void ExitOut()
    {
        // A dying hero does not walk out.
        if (this.mHero.state != HeroState.Dying)
        {
            base.StartCoroutine(this._WalkOut());
        }
    }

    private IEnumerator _WalkOut()
    {
        yield return null;
        this.mHero.isSuperMove = false;
        // While this flag is set, _OnUpdate returns early for the whole walk-out.
        this._isOuting = true;
        this.mHero.state = HeroState.Running;
        this.mHero.SetAnimationTimeScale(this.mHero.moveOutScale);
        this._AddHealthAndEnergy();
        // Moves toward positive x whatever the facing until x reaches half the battle width, at
        // moveOutSpeed × 1.4 × the base move distance per unit of match time.
        while (this.mHero.matchObject.position.x < (GameConfig.BATTLE_WIDTH / 2))
        {
            yield return null;
            Vector3 pos = matchObject.position;
            pos.x += (this.mHero.moveOutSpeed * 1.4f) * this.mHero.baseData.moveDistance * MatchManager.instance.deltaTime;
            matchObject.position = pos;
        }
        this.mHero.isSuperMove = true;
        this.mHero.SetAnimationTimeScale(this.mHero.moveTimeScale);
        this._isOuting = false;
        // The flag is cleared and isSuperMove restored before DOTA_NEXT goes out.
        Facade.Instance.SendNotification("DOTA_NEXT");
        yield break;
    }

    private void _AddHealthAndEnergy()
    {
        this.AddHealthAndEnergy();
    }

    public void AddHealthAndEnergy()
    {
        // Adds hpSpeed and mpSpeed once each and shows both gains; the walk-out calls this once,
        // through _AddHealthAndEnergy.
        this.mHero.health += this.mHero.hpSpeed;
        this.mHero.ShowAddHealth(this.mHero.hpSpeed);
        this.mHero.energy += this.mHero.mpSpeed;
        this.mHero.ShowAddEnergy(this.mHero.mpSpeed);
    }
}
