/*
 * Scene whose only added member exposes the birth position Transform from its Layout_GuildScene
 * component, which is fetched once and cached.
 */
using System;

using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using NetProtocol;
using UnityEngine;
using Object = UnityEngine.Object;

public class GuildScene : Scene {
	private Layout_GuildScene _mLayout;

	private Layout_GuildScene _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildScene>();
			}
			return _mLayout;
		}
	}

	public Transform birthPos
	{
		get
		{
			return _layout.birthPos;
		}
	}
}
