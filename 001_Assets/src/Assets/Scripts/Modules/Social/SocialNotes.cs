/*
 * Notification name constants for the social module, each string equal to its constant's name.
 * MAX_INVITE_COUNT_EACH fixes an integer limit of 4.
 */
using    UnityEngine;
using    PureMVC.Patterns;
using	 PureMVC.Interfaces;

public class SocialNotes 
{
	public    const    string                 SHOW_SOCIAL_PANEL = "SHOW_SOCIAL_PANEL";
	public    const    string                 HIDE_SOCIAL_PANEL = "HIDE_SOCIAL_PANEL";
	public    const    string                 UPDATE_SOCIAL_FRIENDS_PANEL = "UPDATE_SOCIAL_FRIENDS_PANEL";
	public    const    string                 UPDATE_SOCIAL_MESSAGE_PANEL = "UPDATE_SOCIAL_MESSAGE_PANEL";
    	
	public    const    string                 UPDATE_INVITE_PANEL = "UPDATE_INVITE_PANEL";
	public    const    string                 HIDE_INVITE_ITEM = "HIDE_INVITE_ITEM";

    public    const    int                    MAX_INVITE_COUNT_EACH = 4;
}
