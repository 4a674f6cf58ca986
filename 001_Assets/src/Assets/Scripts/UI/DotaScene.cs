/*
 * Exposes the battle scene's background, mask, QTE transform, side anchors and the two sides'
 * standing positions, read from Layout_DotaScene on the same object. Only bg can be set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotaScene : MonoBehaviour 
{
	private Layout_DotaScene _mLayout;

	/// <summary>
	/// Looks up the layout once and keeps it for later calls.
	/// </summary>
	private Layout_DotaScene _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_DotaScene>();
			}
			return _mLayout;
		}
	}

	public GameObject bg
	{
		get { return _layout.bg;}
		set { _layout.bg = value;}
	}
	public Transform bgContainer{get { return _layout.bgContainer;}}
	public tk2dSprite mask {get { return _layout.mask; }}
	public Transform qteTransform { get { return _layout.qteTransform; } }
	public Transform anchorL {get { return _layout.anchorL; }}
	public Transform anchorR {get { return _layout.anchorR; }}
	public List<Transform> myPositions {get { return _layout.myPositions; }}
	public List<Transform> oppPositions {get { return _layout.oppPositions; }}
}
