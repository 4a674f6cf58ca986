/*
 * Moves a bouncing projectile toward one enemy and applies the action's effect with a magnify that
 * compounds per hop. It then retargets the enemy nearest on x, until maxPreferredCount hops are
 * used or no enemy is left. _targets records each hero hit, so _GetNextOpp prefers new ones. Each
 * retarget pushes an FMFXMotion frame for the same FX id, and _Dispose pushes FFXDie for it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 喷射装饰器
/// </summary>
public class Ejection : MoveEffect
{
    private List<Hero> _targets = new List<Hero>();
    private EjectionType _type;
    private Hero _target;
    private int _index = 0;
    private int _magnify = 0;
    private float _flySpeed = 10;

	public Ejection()
        :base()
	{}

	// 喷射
    public void Do(Hero target, EjectionType type, int magnify, float flySpeed)
    {
        _target = target;
        _magnify = magnify;
        _flySpeed = flySpeed;
        _type = type;
        _targets.Add(_target);

		_BuildDMoveEffect (target, flySpeed);
    }

	protected override void _OnUpdate()
	{
		var distance = Vector3.Distance (_target.position, matchObject.position);
		var attacterDistance = MatchManager.instance.deltaTime * _flySpeed;

		// While more than two steps away, it moves exactly one step of deltaTime × speed, because
		// the lerp fraction is step over distance.
		if (attacterDistance * 2 < distance) {
			matchObject.position = Vector3.Lerp(matchObject.position, _target.position, MatchManager.instance.deltaTime * _flySpeed / distance);
			return;
		}
		#region 效果
		var finalMagnify = 100;
		//如果是增益
		if (_type == EjectionType.Bonus)
		{
			// Magnify compounds from 100 per hop: with 20, the third hit (_index 2) gets 100 ×
			// 1.2² = 144.
			finalMagnify = (int)((float)finalMagnify * Mathf.Pow((1 + (float)_magnify / 100), _index));
		}
		//如果减益
		else if (_type == EjectionType.Debuff)
		{
            // Debuff shrinks the same way: 20 gives 64 on the third hit. Above 100 the rate is
            // logged and clamped to 100; this hit keeps 100, and later hits get 0.
            if (100 - _magnify < 0)
            {
                Log.Debug("减益比率不得超过 100% ！");
                _magnify = 100;
            }
            else
            {
			    finalMagnify = (int)((float)finalMagnify * Mathf.Pow((1 - (float)_magnify / 100), _index));
            }
		}
        ApplyEffect(_target, finalMagnify);
		#endregion
		_index++;
		// 如果在次数内
        if (_index < _heroAction.maxPreferredCount)
		{
			// 找下一个对手
			_target = _GetNextOpp(_target);
			_targets.Add (_target);
			// 如果没找到
			if (_target == null) {
				MatchBehavior.Destroy(this);
			} else {
                // ConfirmTarget may swap the chosen hero before the FX is redirected to it.
                _target = _heroAction.ConfirmTarget(_target);
                
                MatchManager.instance.PushFrameData(new FMFXMotion(_fxID, _target));
			}
		} 
		// 如果溢出了
		else {
			MatchBehavior.Destroy(this);
		}
	}

	protected override void _Dispose ()
	{
        if (_fxID > 0)
        {
            MatchManager.instance.PushFrameData(new FFXDie(_fxID));
        }
		_targets = null;
		_target = null;
	}

	/// <summary>
	/// 获取下一个下标不重复的对手
	/// </summary>
	/// <param name="target">Target.</param>
	private Hero _GetNextOpp(Hero target)
    {
        Hero nearOpp = null;
        var nearOppDistance = float.MaxValue;
        Hero.allHeros.ForEach(h =>
        {
            if (h.realTeamID != _hero.realTeamID && !_targets.Contains(h) && h.state != HeroState.Dead && h.state != HeroState.Disable)
            {
                var distance = Mathf.Abs(h.position.x - target.position.x);
                if (nearOppDistance > distance)
                {
                    nearOpp = h;
                    nearOppDistance = distance;
                }
            }
        });
        // 如果没找到
	    if (nearOpp == null)
	    {
            // Fallback for when every living enemy was already hit. Only the current target is
            // excluded, so the projectile may return to earlier victims. On ties, the hero first
            // in allHeros order wins.
            Hero.allHeros.ForEach(h =>
            {
                if (h.realTeamID != _hero.realTeamID && h != target && h.state != HeroState.Dead && h.state != HeroState.Disable)
                {
                    var distance = Mathf.Abs(h.position.x - target.position.x);
                    if (nearOppDistance > distance)
                    {
                        nearOpp = h;
                        nearOppDistance = distance;
                    }
                }
            });
	    }
        return nearOpp;
	}
}
