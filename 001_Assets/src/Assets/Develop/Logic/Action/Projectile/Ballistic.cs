/*
 * Throws the hero that holds this component along an arc from the attacker's position to a target
 * point, then lands it and applies the action's effects. Shoot sets the timing, arc and splash
 * radius. _Shoot binds the flying hero and sets it Inactive. _OnUpdate then moves it each match
 * tick until the flight time passes. On landing the hero is snapped to the target and set to
 * Standby, nearby heroes are hit, and only this component is destroyed, so the hero object stays.
 */
using UnityEngine;

public class Ballistic : MoveEffect {

    private float _flyHeight = 0;
    private float _flyTime = 0;
    private float _minDistance = 0;
    private float _rotationSpeed = -10;
    private float _hitArea = -1;

    private Hero mAttacker;

    private Vector3 originPos;
    private Vector3 targetPos;
    private float distance;

    /// <summary>
    /// Returning true makes MoveEffect leave this effect alive on order-over, quit and owner death,
    /// and push no FX birth frame.
    /// </summary>
    protected override bool _isHeroObject
    {
        get
        {
            return true;
        }
    }


    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="target"></param>
    /// <param name="flySpeed"></param> 飞行速度
    /// <param name="flyHeight"></param> 
    /// <param name="rotationSpeed"></param> 旋转角度，从上向下看是顺时针转；x:负 ->旋转负角度； x：正 -> 旋转正角度
    /// <param name="minDistance"></param> 最小距离
    /// <param name="hitArea"></param> 碰撞范围
    /// <param name="unreachable"></param> 飞行时无敌
    public void Shoot(Hero attacker, Vector3 target, float flySpeed, float flyHeight, float rotationSpeed, float minDistance, float hitArea, Unreachable unreachable)
    {
        _minDistance = minDistance;
        _rotationSpeed = rotationSpeed;
        // Flight time is distance over speed, so a 6-unit throw at speed 3 lasts 2 seconds.
        _flyTime = Vector3.Distance(attacker.position, target) / flySpeed;
        _flyHeight = flyHeight;
        _hitArea = hitArea;

        // _Dispose destroys it, so the flying hero keeps it for the whole flight.
        _unreachable = unreachable;
        _Shoot(attacker, target);
    }

    Hero _flyHero;
	Unreachable _unreachable;
    void _Shoot(Hero attacker, Vector3 target)
    {
        _flyHero = GetComponent<Hero>();
        _flyHero.state = HeroState.Inactive;
        _time = 0;
        mAttacker = attacker;

        originPos = attacker.position;
        targetPos = target;
        distance = Vector3.Distance(targetPos, originPos);
    }

    float _time;
    protected override void _OnUpdate()
    {
        _time += MatchManager.instance.deltaTime;

        if (_time > _flyTime)
        {
            _ReTransform();
            _HitArea();

            // 目前规则射不到自己，所以就要加上force
            ApplyEffect(_flyHero, true);
            MatchBehavior.Destroy(this);
        }
        else
        {
            var t = _time / _flyTime;
            // The lift is flyHeight times sin(t·π). It is zero at both ends and full at t = 0.5;
            // with flyHeight 2 and t = 0.25 the hero is about 1.41 above the straight line.
            var tPos = Vector3.Lerp(originPos, targetPos, t) + Vector3.up * Mathf.Lerp(0, _flyHeight, Mathf.Sin(t * Mathf.PI));
            matchObject.position = tPos;
        }
    }

    void _HitArea()
    {
        // A _hitArea of zero or less turns off splash. Otherwise only distance on x counts, so
        // height differences are ignored.
        if (_hitArea > 0)
        {
            for (int i = 0; i < Hero.allHeros.Count; i++)
            {
                if (Hero.allHeros[i] != _flyHero && IsLegalAttack(Hero.allHeros[i]))
                {
                    if (Mathf.Abs(Hero.allHeros[i].matchObject.position.x - matchObject.position.x) < _hitArea)
                    {
                        ApplyEffect(Hero.allHeros[i]);
                    }
                }
            }
        }
    }

    void _ReTransform()
    {
        _flyHero.matchObject.position = targetPos;
        _flyHero.state = HeroState.Standby;
    }

    protected override void _Dispose()
    {
        if (_unreachable != null)
        {
            MatchBehavior.Destroy(_unreachable);
            _unreachable = null;
        }
    }
}
