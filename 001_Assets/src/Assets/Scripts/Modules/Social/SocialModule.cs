/*
 * Module whose start and dispose hooks are empty, so it registers no proxy or mediator.
 */
using UnityEngine;
using Basic;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Manager;
using Basic.Managers;
using Basic.Managers.Helper;

public class SocialModule : BaseModule 
{
	public SocialModule ()
		:base()
	{
	}
	protected override void _Start()
	{
	}
	protected override void _Dispose()
	{
	}
}
