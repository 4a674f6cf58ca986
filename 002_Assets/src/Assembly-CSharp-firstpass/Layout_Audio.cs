/*
 * Keeps three audio sources and a music volume for each on one persistent instance. The first
 * Awake claims the static instance and keeps it across scene loads. Any later copy removes its own
 * component.
 */
using System;
using UnityEngine;

public class Layout_Audio : MonoBehaviour
{
	public AudioSource speaker1;

	public AudioSource speaker2;

	public AudioSource speaker3;

	public float musicVolume1 = 0.5f;

	public float musicVolume2 = 0.5f;

	public float musicVolume3 = 0.5f;

	private static Layout_Audio _instance;

	public static Layout_Audio instance
	{
		get
		{
			return _instance;
		}
	}

	public Layout_Audio()
	{
	}

	private void Awake()
	{
		if (_instance != null)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		_instance = this;
		UnityEngine.Object.DontDestroyOnLoad(this);
	}
}
