/*
 * Animates a UISlider linearly from its current value to a target, enabling itself in Do and
 * disabling itself when done. In exceed mode, values above 1 wrap back into range. Each wrap
 * counts up and fires the callback.
 */
using UnityEngine;

public class SmoothSlider : MonoBehaviour 
{
    private Layout_SmoothSlider _mLayout;
    // buffer
    private int _exceedTimes = 0;

    /// <summary>
    /// Cleared when an animation finishes, so a callback never outlives its animation.
    /// </summary>
    private System.Action _onExceed; // When exceed once

    private UISlider _slider;

    private float _passed;

    private bool _isExceedMode = false; //Is exceed mode.

    private bool _isFullExceed = false; // Will send per whole value exceed once

    private float _time = 1;
    private float _last = 1;
    private float _to =1;
    // methods
    private Layout_SmoothSlider _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SmoothSlider>();
            }
            return _mLayout;
        }
    }
    private UISlider slider {
        get {
            if(_slider == null)
            {
                _slider = GetComponent<UISlider>();
            }
            return _slider;
        }
    }

    public void Do(float to,float time = 1 ,System.Action onExceed = null ,bool isExceedMode = true ,bool isFullExceed = false)
    {
        _isExceedMode = isExceedMode;
        _isFullExceed = isFullExceed;
        _onExceed = onExceed;
        _exceedTimes = 0;

        _time = time;
        _last = slider.value;
        _to = to;
        // Targets below 0.01 snap to exactly 0.
        if(_to < 0.01)
        {
            _to = 0;
        }
        _passed = 0;
        enabled = true;
    }

    void Update()
    {
        // Progress grows by Time.fixedDeltaTime on each Update call. A time of 0 finishes on the
        // first call.
        _passed += Time.fixedDeltaTime;
        if (_passed > _time) //Finish
        {
            slider.value = _Adjust(_to);
            _passed = 0;
            _onExceed = null;
            _exceedTimes = 0;
            enabled = false;
        }
        else
        { 
           float value = Mathf.Lerp(_last, _to,_passed / _time);
            slider.value = _Adjust(value);
        }
    }

    private float _Adjust(float value)
    {
        if (_isExceedMode)
        {
            // With full-exceed on, the callback fires on every call where the value is at or past
            // the next whole step, including exactly 1.0.
            if (value - 1 >= _exceedTimes) //Exceed
            {
                if (_isFullExceed && _onExceed != null)
                {
                    _onExceed();

                }
            }
            // Example: 1.5 with no prior wraps raises _exceedTimes to 1, fires the callback and
            // shows 0.5.
            if (value - 1 > _exceedTimes)
            {
                _exceedTimes++;
                if (_onExceed != null)
                {
                    _onExceed();
                }
            }
            if (value > _exceedTimes)
            {
                value -= _exceedTimes;
            }
        }
        return value;
    }


}
