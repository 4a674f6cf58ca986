/*
 * Times a straight-line projectile from the object's position to a hero's position or a given
 * point. Once the flight time passes, it applies the effect with magnify to the hero. Movement is
 * left to the FX frame built in MoveTo; the update only counts time.
 */
using UnityEngine;

/// <summary>
/// 直线装饰器
/// </summary>
public class Liner : MoveEffect
{
    private M_Liner _aLiner
    {
        get
        {
            return _aMoveEffect as M_Liner;
        }
    }

    private int _magnify;
    private Hero _dfser;
    private float _flySpeed;
    private bool _isTrack;
    private float _flyTime;
    private Vector3 _toPosition;
    private float _time;

    public Liner()
        :base()
    {}

    /// <summary>
    /// 移动到某个选手的位置
    /// </summary>
    /// <param name="dfser"></param>
    /// <param name="isTrack"></param>
    /// <param name="speed"></param>
    /// <param name="magnify"></param>
    public void MoveTo(Hero dfser, bool isTrack, float speed, int magnify = 100)
    {
        _magnify = magnify;
        _dfser = dfser;
        _isTrack = isTrack;

        // The destination is fixed at launch. isTrack only goes to the FX frame, and the hit lands
        // on dfser wherever that hero has moved to.
        _toPosition = dfser.position;
        // A non-positive speed falls back to the layout speed in hundredths; 6 units at speed 3
        // take 2 s.
        _flySpeed = speed > 0 ? speed : _aLiner.flySpeed * 0.01f;
        var distance = Vector3.Distance(matchObject.position, _toPosition);
        _flyTime = distance / _flySpeed;

		_BuildDMoveEffect (_dfser, _flySpeed, _isTrack);
    }

    /// <summary>
    /// 移动到某个位置
    /// </summary>
    /// <param name="dfser"></param>
    /// <param name="toPosition"></param>
    /// <param name="speed"></param>
    /// <param name="magnify"></param>
    public void MoveTo(Hero dfser, Vector3 toPosition, float speed, int magnify = 100)
    {
        _magnify = magnify;
        _dfser = dfser;
        _toPosition = toPosition;
        _flySpeed = speed > 0 ? speed : _aLiner.flySpeed * 0.01f;
        var distance = Vector3.Distance(matchObject.position, _toPosition);
        _flyTime = distance / _flySpeed;

        _BuildDMoveEffect(_dfser, _toPosition, _flyTime);
    }

    protected override void _OnUpdate()
    {
        _time += MatchManager.instance.deltaTime;
        if (_time > _flyTime)
        {
            // When dfser is null, the projectile just expires without a hit.
            if(_dfser != null)
            {
                ApplyEffect(_dfser, _magnify);
            }
            MatchBehavior.Destroy(matchObject);
            return;
        } 
    }

    protected override void _Dispose()
    {
        _dfser = null;
    }
}
