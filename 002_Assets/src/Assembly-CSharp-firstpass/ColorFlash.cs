/*
 * Pulses a sprite's color from its starting color to a target and back, in a repeating cycle. Play
 * records the sprite's current color, resets the timer and enables the component, and Update then
 * drives the pulse every frame. Stop disables the component and puts the recorded color back.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ColorFlash : MonoBehaviour
{
	private float _passed;

	private UISprite _sp;

	private float _time = 1f;

	private Color _to = Color.white;

	private Color _orgColor = Color.white;

	private UISprite mSp
	{
		get
		{
			if (_sp == null)
			{
				_sp = GetComponent<UISprite>();
			}
			return _sp;
		}
	}

	public ColorFlash()
	{
	}

	public void Play(Color to, float time = 1f)
	{
		_orgColor = mSp.color;
		_to = to;
		_time = time;
		_passed = 0f;
		base.enabled = true;
	}

	public void Stop()
	{
		base.enabled = false;
		mSp.color = _orgColor;
		_to = _orgColor;
	}

	private void Update()
	{
		_passed += Time.deltaTime;
		// One full pulse lasts 2 × _time. For example, with _time 1, the color reaches _to at 1s
		// and is halfway back to the original at 1.5s. Past 2s the timer restarts at zero.
		if (_passed > 2f * _time)
		{
			_passed = 0f;
		}
		if (_passed > _time)
		{
			mSp.color = Color.Lerp(_to, _orgColor, (_passed - _time) / _time);
		}
		else
		{
			mSp.color = Color.Lerp(_orgColor, _to, _passed / _time);
		}
	}
}
