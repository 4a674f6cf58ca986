/*
 * Lifts the hero holding this component along a parabola to a float point, holds it, then drops it
 * toward a drop point and finally snaps it there. Do must run first: it builds the curve and
 * pushes an FFloating start frame. _Dispose pushes the end frame and destroys the Unreachable that
 * was handed in.
 */
using UnityEngine;

public class UpDown : MoveEffect
{
    private Vector3 _floatPos;
    private Vector3 _dropPos;
    private float _time;
    private float _up;
    private float _wait;
    private float _down;

    private bool _isItStarted = false;
	
    private float _passed;
    private Vector3 _homePostion;
	Unreachable _unreachable;


    public UpDown()
        : base()
    { }


    protected override bool _isHeroObject
    {
        get
        {
            return true;
        }
    }


    public void Do(Vector3 floatPos, Vector3 dropPos, float up, float wait, float down, Unreachable unreachable)
    {
        // up is a divisor in the curve, so a near-zero value aborts and removes the component.
        if (up < 0.0001f)
        {
            Log.Error("错误：up时间不能为0");
            MatchBehavior.Destroy(this);
            return;
        }

        _floatPos = floatPos;
        _dropPos = dropPos;
        _time = up + wait + down;
        _up = up;
        _wait = wait;
        _down = down;

        _isItStarted = true;
        _passed = 0;
        _homePostion = matchObject.position;

        _h = _floatPos.y;
        // While rising, the curve is y = h − a(s − up)². With home y 0, float y 2 and up 0.5, a is
        // 8 and y is 1.5 at s = 0.25.
        _a = (_floatPos.y - _homePostion.y) / Mathf.Pow(_up, 2);
        _pos = matchObject.position;

        _target = GetComponent<Hero>();

		_unreachable = unreachable;

		if (!MatchManager.instance.isQuickly)
		{
			MatchManager.instance.PushFrameData(new FFloating (_target, true));
		}
    }

    private float _h;
    private float _a;
    private Vector3 _pos;
    private Hero _target;

    protected override void _Dispose()
    {
		if (!MatchManager.instance.isQuickly)
		{
			MatchManager.instance.PushFrameData(new FFloating (_target, false));
		}
        
		if (_unreachable != null) 
		{
			MatchBehavior.Destroy(_unreachable);
			_unreachable = null;
		}
    }

    protected override void _OnUpdate()
    {
        if (_isItStarted)
        {
            _passed += MatchManager.instance.deltaTime;

            if (_passed > _time)
            {
                matchObject.position = _dropPos;
                _isItStarted = false;

                MatchBehavior.Destroy(this);
            }
            else if (_passed > _wait + _up)
            {
                _pos.y = -_a * Mathf.Pow(_passed - _wait - _up, 2) + _h;
                _pos.x = Mathf.Lerp(_floatPos.x, _dropPos.x, (_passed - _wait - _up) / _up);
                matchObject.position = _pos;
            }else if (_passed < _up)
            {
                _pos.y = -_a * Mathf.Pow(_passed - _up, 2) + _h;
                _pos.x = Mathf.Lerp(_homePostion.x, _floatPos.x, _passed / _up);
                matchObject.position = _pos;
            }
        }
    }
}
