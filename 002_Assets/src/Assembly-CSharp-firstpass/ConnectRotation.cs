/*
 * Rotates the assigned sprite about its forward axis by rotateSpeed degrees on one frame, then
 * skips frames before the next rotation.
 */
using UnityEngine;

public class ConnectRotation : MonoBehaviour
{
	public UISprite imgConnect;

	public float rotateSpeed = -30f;

	private int _UpdateTime;

	private Transform _connectTransform;

	public int UpdateSpace = 1;

	private Vector3 rotation;

	public ConnectRotation()
	{
	}

	private void Start()
	{
		_connectTransform = imgConnect.transform;
		_UpdateTime = 0;
	}

	/// <summary>
	/// _UpdateTime counts the frames since the last rotation, so a rotation happens once every
	/// UpdateSpace + 1 frames. For example, with UpdateSpace 1 the sprite rotates on frames 1, 3, 5
	/// and so on.
	/// </summary>
	private void Update()
	{
		if (_UpdateTime <= 0)
		{
			_connectTransform.Rotate(Vector3.forward, rotateSpeed);
			_UpdateTime++;
		}
		else
		{
			_UpdateTime++;
			if (_UpdateTime > UpdateSpace)
			{
				_UpdateTime = 0;
			}
		}
	}
}
