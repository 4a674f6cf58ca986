/*
 * Caches its Layout_SocialFriendsPanel component on first access; the class exposes no members
 * beyond that lookup.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Thinksquirrel.TInput;


public class SocialFriendsPanel : MonoBehaviour
{

	private Layout_SocialFriendsPanel _mLayout;
	private Layout_SocialFriendsPanel _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SocialFriendsPanel>();
			}
			return _mLayout;
		}
	}

}
