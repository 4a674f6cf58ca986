/*
 * Proxy built with the base constructor and no state, plus SocialInfoMsg, a plain record of an Id
 * and six boolean flags.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class SocialProxy : Proxy 
{
	public SocialProxy():base()
	{
	}
		
}
public class SocialInfoMsg
{
	public long Id;
	public bool present;
	public bool presentBe;
	public bool extract;
	public bool abandon;
	public bool claim;
	public bool claimBe;

}
