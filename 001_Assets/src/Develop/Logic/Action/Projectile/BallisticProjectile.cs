/*
 * Times an arcing projectile and applies its hit on arrival. The object is not moved here: start,
 * end, flight time and height go only to the FX birth frame. The Vector3 overload hits the given
 * target wherever it is. The Hero overload records the target's launch position and, on landing,
 * hits whichever legal hero now stands on that spot.
 */
using System;
using UnityEngine;

public class BallisticProjectile : MoveEffect
{
    private float _flyHeight = 0;
    private float _flyTime = 0;
    private Hero _attacker;
    private Hero _target;
    private Vector3 _toPosition;
    private float _time = 0;
    private bool _isFixTarget;

    private M_BallisticProjectile _aProjectile
    {
        get { return _aMoveEffect as M_BallisticProjectile; }
    }
    /// <summary>
    /// 速度
    /// </summary>
    public int flySpeed
    {
        get { return _aProjectile.flySpeed; }
    }
    /// <summary>
    /// 高度
    /// </summary>
    public int flyHeight
    {
        get { return _aProjectile.flyHeight; }
    }

    public void Shoot(Hero attacker, Hero target, Vector3 toPosition, int timeOffset, int heightOffset)
    {
        if (_aProjectile.ignoreOffset)
        {
            // Speeds are in hundredths. With ignoreOffset, flight time is 100 / flySpeed whatever
            // the distance, so 0.4 s at speed 250; timeOffset adds hundredths of a second.
            _flyTime = 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        }
        else
        {
            // Otherwise the time scales with distance: 5 units at speed 250 take 2 s, and a
            // timeOffset of 50 makes it 2.5 s.
            _flyTime = Vector3.Distance(attacker.position, toPosition) * 100 / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        }


        _attacker = attacker;
        _target = target;
        _toPosition = toPosition;
        _isFixTarget = false;

        _time = 0f;

        _BuildDMoveEffect(_attacker.position, _toPosition, _flyTime, _flyHeight);
    }

    public void Shoot(Hero attacker, Hero target, int timeOffset, int heightOffset)
    {
        if (_aProjectile.ignoreOffset)
        {
            _flyTime = 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        }
        else
        {
            _flyTime = Vector3.Distance(attacker.position, target.position) * 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        }
        

        _attacker = attacker;
        _target = target;
        _toPosition = _target.position;
        _isFixTarget = true;

        _time = 0f;

        _BuildDMoveEffect(_attacker.position, _target.position, _flyTime, _flyHeight);
    }

    protected override void _Dispose()
    {
        _attacker = null;
        _target = null;
    }

    protected override void _OnUpdate()
    {
        // 开始飞行
        _time += MatchManager.instance.deltaTime;
        if (_time > _flyTime)
        {
            _ApplyHit();
            MatchBehavior.Destroy(matchObject);
        }
    }

    private void _ApplyHit()
    {
        if (_isFixTarget)
        {
            // 直接命中目标
            var size = new Vector3(10, 20, 10);
            // The box is centred 10 above the hero with size 10 × 20 × 10, so it spans ±5 on x and
            // z and runs from the feet to 20 up.
            var targetBount = new Bounds(_target.matchObject.position + Vector3.up * 10, size);
            // 如果目标不变，那么固定伤害目标
            if (targetBount.Contains(_toPosition))
            {
                ApplyEffect(_target);
            }
            // 如果目标位置变化
            else
            {
                // Picks the first legal hero in allHeros order whose box holds the landing point;
                // if none does, nothing is hit.
                Hero hero = Hero.allHeros.Find(
                    h => IsLegalAttack(h) &&
                    new Bounds(h.matchObject.position + Vector3.up * 10, size).Contains(_toPosition));
                if (hero != null)
                {
                    ApplyEffect(hero);
                }
            }
        }
        // 伤害的目标
        else
        {
            ApplyEffect(_target);
        }
    }
}
