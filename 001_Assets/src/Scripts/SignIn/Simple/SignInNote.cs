/*
 * Notification names for the sign-in feature. SignInCmd handles GET_SIGNIN_DATA, GET_SIGNIN_REWARD
 * and UPDATE_SIGNIN_DATA by sending server requests. SignMediator listens for the panel and
 * item-info names, apart from SHOW_DIAMONDSHOP, and opens, closes or refreshes panels on them.
 */
using Unity.Linq;
using UnityEngine;

public class SignInNote
{
    #region Members

    public const string GET_SIGNIN_DATA = "GET_SIGNIN_DATA";
    public const string UPDATE_SIGNIN_DATA = "UPDATE_SIGNIN_DATA";

    public const string SHOW_SIGNIN_PANEL = "SHOW_SIGNIN_PANEL";
    public const string HIDE_SIGNIN_PANEL = "HIDE_SIGNIN_PANEL";
    public const string UPDATE_SIGNIN_PANEL = "UPDATE_SIGNIN_PANEL";

    public const string SHOW_SIGNINREWARD_PANEL = "SHOW_SIGNINREWARD_PANEL";
    public const string HIDE_SIGNINREWARD_PANEL = "HIDE_SIGNINREWARD_PANEL";

    public const string SHOW_SIGNIN_ITEM_INFO = "SHOW_SIGNIN_ITEM_INFO";
    public const string HIDE_SIGNIN_ITEM_INFO = "HIDE_SIGNIN_ITEM_INFO";

    public const string GET_SIGNIN_REWARD = "GET_SIGNIN_REWARD";
    public const string SHOW_GET_SIGNIN_REWARD_PANEL = "SHOW_GET_SIGNIN_REWARD_PANEL";
    public const string HIDE_GET_SIGNIN_REWARD_PANEL = "HIDE_GET_SIGNIN_REWARD_PANEL";
    public const string SHOW_DIAMONDSHOP = "SHOW_DIAMONDSHOP";

    #endregion
}
