// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a tween moves a factor from 0 to 1 (or back) over its duration
// in Update, and applies it to its target value; a Once tween stops at the end.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;

    private bool _begun;
    private float _startTime;
    private float _amountPerDelta = 1000f;
    private float _factor;

    private float amountPerDelta
    {
        get
        {
            float amount = duration > 0f ? 1f / duration : 1000f;
            if (_amountPerDelta != amount)
            {
                _amountPerDelta = _amountPerDelta < 0f ? -amount : amount;
            }
            return _amountPerDelta;
        }
    }

    public float tweenFactor
    {
        get { return _factor; }
        set { _factor = Mathf.Clamp01(value); }
    }

    public Direction direction
    {
        get { return amountPerDelta < 0f ? Direction.Reverse : Direction.Forward; }
    }

    protected void Update()
    {
        if (!_begun)
        {
            _begun = true;
            _startTime = Time.time + delay;
        }
        if (Time.time < _startTime)
        {
            return;
        }
        // The factor advances by the scaled Time.deltaTime here, while NGUI's tweens ignore
        // timeScale by default.
        _factor += amountPerDelta * Time.deltaTime;
        if (style == Style.Loop)
        {
            if (_factor > 1f) _factor -= Mathf.Floor(_factor);
        }
        else if (style == Style.PingPong)
        {
            if (_factor > 1f)
            {
                _factor = 1f - (_factor - Mathf.Floor(_factor));
                _amountPerDelta = -_amountPerDelta;
            }
            else if (_factor < 0f)
            {
                _factor = -_factor;
                _factor -= Mathf.Floor(_factor);
                _amountPerDelta = -_amountPerDelta;
            }
        }
        // The raw factor goes to OnUpdate here. NGUI first shapes it by the tween's method and
        // animationCurve, and when a Once tween ends it also runs its onFinished callbacks, which
        // this tween does not have.
        if (style == Style.Once && (duration == 0f || _factor > 1f || _factor < 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            OnUpdate(_factor, true);
            enabled = false;
        }
        else
        {
            OnUpdate(_factor, false);
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        _amountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) _amountPerDelta = -_amountPerDelta;
        enabled = true;
        Update();
    }

    public void Toggle()
    {
        if (_factor > 0f) _amountPerDelta = -amountPerDelta;
        else _amountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    public void ResetToBeginning()
    {
        _begun = false;
        _factor = amountPerDelta < 0f ? 1f : 0f;
        OnUpdate(_factor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Gets or adds the tween on the object and starts it forward from its start.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp._begun = false;
        comp.duration = duration;
        comp._factor = 0f;
        comp._amountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
