/*
 * Animates a progress bar, either an NGUI slider or a filled sprite, toward queued targets, with
 * values above 1 counting as extra full bars. AddAndPlay either sets the value at once or splits
 * the target into tasks and starts a single coroutine. The coroutine moves the bar by step every
 * interval seconds. When a task begins on a full bar, the bar resets to zero and LevelUpEvent
 * fires. OnValueChanged fires on every change. _lastRate holds the last queued target, so a new
 * target at or below it is read as wrapping past a full bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProgressAnimationPlayer : MonoBehaviour
{
	public enum SliderType
	{
		SLIDER,
		SPRITE
	}

	public delegate void LevelUpHandler();

	public delegate void ValueChangedHandler(float value);

	private List<float> _tasks = new List<float>();

	public const float MAX_RATE = 1f;

	public const float MIN_RATE = 0f;

	public UISlider slider;

	public UISprite spriteForeGround;

	public float step = 0.1f;

	public float interval = 0.5f;

	public ProgressAnimationPlayer.SliderType sliderType;

	private bool _isPlaying;

	private float _lastRate;

	public event ProgressAnimationPlayer.LevelUpHandler LevelUpEvent;

	public event ProgressAnimationPlayer.ValueChangedHandler OnValueChanged;

	public ProgressAnimationPlayer()
	{
	}

	private void Start()
	{
	}

	public void AddAndPlay(float targetValue, bool ifPlay = true)
	{
		if (!ifPlay)
		{
			// An immediate set also updates _lastRate, so later queued targets are compared
			// against it.
			_SetValue(targetValue);
			_lastRate = targetValue;
		}
		else
		{
			_Add(targetValue);
			// While the coroutine runs, new tasks join its loop; a second coroutine starts only
			// once _isPlaying is false.
			if (!_isPlaying)
			{
				_Play();
			}
		}
	}

	/// <summary>
	/// Examples: with _lastRate 0.8, a target of 1.3 queues 1 and then 0.3, and a target of 0.5
	/// queues 1 and then 0.5. A target of 2 queues 1 and 1. Negative targets are ignored.
	/// </summary>
	private void _Add(float targetValue)
	{
		if (targetValue >= 0f)
		{
			if (targetValue > 1f)
			{
				_tasks.Add(1f);
				_lastRate = 1f;
				_Add(targetValue - 1f);
			}
			else
			{
				if (targetValue <= _lastRate && !_lastRate.Equals(1f))
				{
					_tasks.Add(1f);
					_lastRate = 1f;
				}
				_tasks.Add(targetValue);
				_lastRate = targetValue;
			}
		}
	}

	private void _SetValue(float value)
	{
		if (sliderType != ProgressAnimationPlayer.SliderType.SLIDER)
		{
			spriteForeGround.fillAmount = value;
		}
		else
		{
			slider.value = value;
		}
		if (OnValueChanged != null)
		{
			OnValueChanged(value);
		}
	}

	private float _GetValue()
	{
		if (sliderType != ProgressAnimationPlayer.SliderType.SLIDER)
		{
			return spriteForeGround.fillAmount;
		}
		return slider.value;
	}

	private void _Play()
	{
		if (_tasks.Count > 0)
		{
			base.StartCoroutine("___PlayAnimation");
		}
	}

	private IEnumerator ___PlayAnimation()
	{
		_isPlaying = true;
		while (_tasks.Count > 0)
		{
			float targetValue = _tasks[0];
			_tasks.RemoveAt(0);
			// A bar at or above 1 when a task begins counts as a level-up, so it is reset to zero
			// before climbing again.
			if (_GetValue() >= 1f)
			{
				_SetValue(0f);
				if (LevelUpEvent != null)
				{
					LevelUpEvent();
				}
			}
			// Each step waits first and then moves by step without passing the target. For
			// example, going from 0.2 to 0.45 with step 0.1 takes three waits: 0.3, 0.4, then
			// 0.45.
			while (_GetValue() < targetValue)
			{
				yield return new WaitForSeconds(interval);
				_SetValue(Math.Min(_GetValue() + step, targetValue));
			}
		}
		_isPlaying = false;
	}
}
