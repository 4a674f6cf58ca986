/*
 * Signs in through SignInSdk. AutoLogin and ShowLoginView make the same Login call with two
 * private callbacks. Those callbacks log the result, keep the user's name and id, then call
 * whichever handler SetLoginHandler stored last. SetLoginHandler must run before a login for the
 * caller to hear its outcome. The user-info and enter-game methods only write to the log, and
 * DoExit quits the application.
 */
using System;
using UnityEngine;

namespace Basic.Managers
{
    // Front of the platform sign-in SDK: logs in and reports back to the handler set by SetLoginHandler.
    public class SDKHelper
    {
        public enum MessageType
        {
            enterServer,
            createRole,
        }

        // What the platform SDK offers.
        public class SDKParent
        {
            public bool useJPush;
        }

        private static SDKHelper _instance;
        /// <summary>
        /// Created on first access, so the handlers and user name set on it last for the session.
        /// </summary>
        public static SDKHelper instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SDKHelper();
                }
                return _instance;
            }
        }

        private readonly SignInSdk _sdk = new SignInSdk();
        private readonly SDKParent _sdkParent = new SDKParent();
        /// <summary>
        /// Null until SetLoginHandler. The callbacks skip a null handler, so the outcome then
        /// reaches only the log.
        /// </summary>
        private Action _onLoginSuccess;
        private Action _onLoginFail;
        /// <summary>
        /// Empty rather than null until the first successful sign-in.
        /// </summary>
        private string _socialUserName = string.Empty;

        public SDKParent sdkParent
        {
            get { return _sdkParent; }
        }

        // Name of the signed-in user on the platform.
        public string socialUserName
        {
            get { return _socialUserName; }
        }

        public void SetLoginHandler(Action onSuccess, Action onFail)
        {
            _onLoginSuccess = onSuccess;
            _onLoginFail = onFail;
        }

        public void AutoLogin()
        {
            _sdk.Login(_OnLogin, _OnLoginFail);
        }

        public void ShowLoginView()
        {
            _sdk.Login(_OnLogin, _OnLoginFail);
        }

        private void _OnLogin(string userId, string userName)
        {
            Log.Debug("SDKHelper: signed in as " + userId);
            _socialUserName = userName;
            // The platform id goes to GameConfig.PLATFORMACCOUNT before the success handler runs,
            // so the handler can already read it. The display name is kept here instead.
            GameConfig.PLATFORMACCOUNT = userId;
            if (_onLoginSuccess != null)
            {
                _onLoginSuccess();
            }
        }

        private void _OnLoginFail(string error)
        {
            Log.Error("SDKHelper: sign-in failed: " + error);
            if (_onLoginFail != null)
            {
                _onLoginFail();
            }
        }

        public void DoExit()
        {
            Application.Quit();
        }

        public void SendUserInfoToLJ(MessageType type)
        {
            Log.Debug("SDKHelper: user info " + type);
        }

        public void SendUserInfoToUc(MessageType type)
        {
            Log.Debug("SDKHelper: user info " + type);
        }

        public void AfterEnterGame()
        {
            Log.Debug("SDKHelper: entered the game");
        }
    }
}
