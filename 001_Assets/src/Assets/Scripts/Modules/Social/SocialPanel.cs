/*
 * Panel subclass that only caches its Layout_SocialPanel component on first access.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Thinksquirrel.TInput;

public class SocialPanel : Panel
{
	private Layout_SocialPanel _mLayout;
	private Layout_SocialPanel _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SocialPanel>();
			}
			return _mLayout;
		}
	}


}
