/*
 * Caches its Layout_SocialFriendsItem component on first access and exposes nothing else.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class SocialFriendsItem : MonoBehaviour
{

	private Layout_SocialFriendsItem _mLayout;
	private Layout_SocialFriendsItem _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SocialFriendsItem>();
			}
			return _mLayout;
		}
	}

}
