/*
 * Runs a chain through the given targets that ends back at the owning hero. While it runs, the
 * owner can be made unreachable and have its animation hidden. Do reads both options from the
 * M_ChainHome layout and applies them, and _Dispose undoes them when the object is removed after
 * one interval per stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChainHome : MoveEffect
{
    protected float _time;
    protected List<Hero> _targets;
    protected float _interval = 0.2f;

    private Unreachable _invincible; 

    public ChainHome()
        : base()
    { }

    public bool hideOwner
    {
        get
        {
            // Both option properties cast _aMoveEffect, which Init fills, so Init must run before
            // Do or _Dispose.
            var aChainHome = _aMoveEffect as M_ChainHome;
            return aChainHome.hideOwner;
        }
    }

    public bool isInvincible
    {
        get
        {
            var aChainHome = _aMoveEffect as M_ChainHome;
            return aChainHome.isInvincible;
        }
    }

    /// <summary>
    /// 依次经过目标后回到自己
    /// </summary>
    /// <param name="targets">受击者</param>
    /// <param name="interval">间隔时间</param>
    public void Do(List<Hero> targets, float interval)
    {
        _targets = targets;
        _interval = interval;
        if (isInvincible)
        {
            _invincible = _hero.AddEffect<Unreachable>();
        }
        if (hideOwner) 
        {
            _hero.SetAnimationActive(false);
        }

        // This appends the owner to the caller's own list, so the path returns home and the
        // lifetime grows by one interval: 2 targets at 0.2 give 0.6 seconds.
        _targets.Add(_hero);

		_BuildDMoveEffect (_targets, _interval);
    }

    protected override void _OnUpdate()
    {
        _time += MatchManager.instance.deltaTime;
        if (_time > _targets.Count * _interval)
        {
            _time = 0;
            MatchBehavior.Destroy(matchObject);
        }
    }

    protected override void _Dispose()
    {
        if (_invincible != null)
        {
            MatchBehavior.Destroy(_invincible);
            _invincible = null;
        }
        if (hideOwner)
        {
            _hero.SetAnimationActive(true);
        }
        _targets = null;
    }
}
