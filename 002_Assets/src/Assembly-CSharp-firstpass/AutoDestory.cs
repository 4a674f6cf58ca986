/*
 * Each time the object is enabled, it plays its legacy animation and starts a timer that destroys
 * the whole game object after exitTime seconds (0.35 by default).
 */
using System;
using System.Collections;
using UnityEngine;

public class AutoDestory : MonoBehaviour
{
	public float exitTime = 0.35f;

	public AutoDestory()
	{
	}

	private void OnEnable()
	{
		animation.Play();
		StartCoroutine(_Destroy());
	}

	private IEnumerator _Destroy()
	{
		yield return new WaitForSeconds(exitTime);
		UnityEngine.Object.Destroy(gameObject);
	}
}
