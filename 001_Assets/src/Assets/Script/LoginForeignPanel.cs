/*
 * Panel whose only behaviour is finding and caching its Layout_LoginForeignPanel component on
 * first access.
 */
using UnityEngine;
using Basic;
using Basic.Managers;

public class LoginForeignPanel : Panel {
	
	private Layout_LoginForeignPanel _mLayout;
	public LoginForeignPanel()
	{
		
	}
	private Layout_LoginForeignPanel _layout
	{
		get
		{
			if (null == _mLayout)
			{
				_mLayout = GetComponent<Layout_LoginForeignPanel>();
			}
			return _mLayout;
		}
	}
}
