/*
 * Lives for one interval per target and then destroys its whole match object. The chain's visuals
 * come from the FX frame built in Do, which passes along the target list, the interval and the
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chain : MoveEffect
{
    private float _time;
    private List<Hero> _targets;
    private bool _isFromAttackerToTarget;
    private float _interval = 0.2f;

    /// <summary>
    /// 连锁击
    /// </summary>
    /// <param name="targets"></param>
    /// <param name="interval"></param>
    /// <param name="isFromAttackerToTarget">方向，自己指向目标，或目标指向自己</param>
    public void Do(List<Hero> targets, float interval, bool isFromAttackerToTarget)
    {
        _targets = targets;
        _interval = interval;
        _isFromAttackerToTarget = isFromAttackerToTarget;

		_BuildDMoveEffect (_targets, _interval, _isFromAttackerToTarget);
    }

    protected override void _Dispose()
    {
        _targets = null;
    }

    protected override void _OnUpdate()
    {
        base._OnUpdate();
        _time += MatchManager.instance.deltaTime;
        // With 3 targets and a 0.2 interval, the object is removed once more than 0.6 seconds have
        // passed.
        if (_time > _targets.Count * _interval){
            MatchBehavior.Destroy(matchObject);
        }
    }
}
