/*
 * Serialized camera setups. The control lists objects to activate and deactivate, plus CameraData
 * entries. Each entry holds a view type, field of view, clip planes, position, rotation and its
 * own object lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Layout_CameraControl : MonoBehaviour
{
	public List<GameObject> activeObjects;

	public List<GameObject> inactiveObjects;

	public List<CameraData> cameraData;

	public Layout_CameraControl()
	{
	}
}

[Serializable]
public class CameraData
{
	public Type type;

	public float fieldOfView;

	public float nearClipPlane;

	public float farClipPlane;

	public Vector3 position;

	public Vector3 rotation;

	public List<GameObject> activeObjects;

	public List<GameObject> inactiveObjects;

	public static readonly Type defaultType = Type.Town;
	public CameraData()
	{
	}

	public enum Type
	{
		Town,
		None,
		Dota,
		/// <summary>
		/// These names are aliases that share values. DotaPos equals Dota (2), and Normal, Copy,
		/// StageViewAll, TOWN, CITY_BACKGROUND and Info all equal Town (0). Login is Dota + 1,
		/// which is 3.
		/// </summary>
		DotaPos = Dota, Normal = Town, Copy = Town, StageViewAll = Town, TOWN = Town, CITY_BACKGROUND = Town, Info = Town,
		Login = Dota + 1
	}
}
