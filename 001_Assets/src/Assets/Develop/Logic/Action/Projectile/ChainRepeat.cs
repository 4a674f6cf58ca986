/*
 * Applies the action's effect to one target over and over, and moves on to the next target only
 * when the current one is no longer a legal attack. The object is destroyed after times × interval
 * seconds, or when the list runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChainRepeat : MoveEffect
{
    List<Hero> _targets;
    int _targetIndex = 0;
    int _index = 0;
    float _time = 0;
    float _interval = 0.2f;
    int _times = 1;

    public void Do(List<Hero> targets, float interval = 0.2f, int times = 1)
    {
        _targets = targets;
        _interval = interval;
        _times = times;

        _BuildDMoveEffect(_targets, _interval, _times);
    }

    protected override void _OnUpdate()
    {
        _time += MatchManager.instance.deltaTime;

        if (_time > _times * _interval)
        {
            MatchBehavior.Destroy(matchObject);
        }
        // 设置的间隔时间时间超过一半，施加效果. 间隔时间的计算， 施加过多少次以后，进行减法计算
        else if ((_time - (_index + 1) * _interval) * 2 > _interval)
        {
            _index++;
            // 如果目标存在， 则继续
            if (IsLegalAttack(_targets[_targetIndex]))
            {
                ApplyEffect(_targets[_targetIndex]);
            }
            // 目标不存在，施加下一个
            else
            {
                // An illegal target uses up this tick with no effect; the next target is tried on
                // the following tick.
                _targetIndex++;
                if (_targetIndex >= _targets.Count)
                {
                    MatchBehavior.Destroy(matchObject);
                    return;
                }
            }
        }
    }

    protected override void _Dispose()
    {
        _targets = null;
    }
}
