/*
 * Slides the hero holding this component from where it stands to a target point, holds it there
 * for wait seconds, then restores Standby and removes itself.
 */
using UnityEngine;

public class Repel : MoveEffect
{
    private Vector3 _target;
    private float _time;
    private float _up;
    private float _wait;
	
    private float _passed;
    private Vector3 _homePostion;

    public Repel()
        : base()
    {}

    protected override bool _isHeroObject
    {
        get
        {
            return true;
        }
    }

    public void Do(Vector3 target, float time, float wait = 0)
    {
        _wait = wait;
        _target = target;
        // The move time is clamped to at least 0.1 s. With time 0.5 and wait 0.2, the hero arrives
        // at 0.5 s and is released after 0.7 s, since SmoothStep clamps past 1.
        _time = Mathf.Max(0.1f, time);
        _passed = 0;
        _homePostion = matchObject.position;

        GetComponent<Hero>().state = HeroState.Inactive;
    }


    protected override void _OnUpdate()
    {
        _passed += MatchManager.instance.deltaTime;

        if (_passed > _time + _wait)
        {
            GetComponent<Hero>().state = HeroState.Standby;
            MatchBehavior.Destroy(this);
        }
        else
        {
            matchObject.position = Vector3.Lerp(_homePostion, _target, Mathf.SmoothStep(0, 1, _passed / _time));
        }
    }
}
