/*
 * Caches its Layout_SocialInvitePanel component on first access; the class exposes no members
 * beyond that lookup.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Thinksquirrel.TInput;


public class SocialInvitePanel : MonoBehaviour
{

	private Layout_SocialInvitePanel _mLayout;
	private Layout_SocialInvitePanel _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SocialInvitePanel>();
			}
			return _mLayout;
		}
	}

}
