/*
 * Caches its layout component on first access and defines no other behaviour.
 */
using UnityEngine;

public class HeroRightAndLeftPanel : MonoBehaviour 
{
	private Layout_HeroRightAndLeftPanel _mLayout;
	private Layout_HeroRightAndLeftPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_HeroRightAndLeftPanel>();
			}
			return _mLayout;
		}
	}
}
