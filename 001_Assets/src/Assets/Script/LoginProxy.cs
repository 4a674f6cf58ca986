/*
 * Runs the login sequence as a PureMVC proxy. PlatformLogin first goes through the SDK login; on
 * success the socket connects to the center server, where _OnSocketConnected asks for the server
 * list because _isCenterServerConnected is false. The list reply sets that flag and picks
 * AccountManager.gameServer. A later PlatformLogin connects to that game server, and this time
 * _OnSocketConnected sends the platform login. The login reply leads to _EnterGame, or to
 * _CreateRole first if the account has no player. _isCenterServerConnected is the switch that
 * decides which branch each socket connection takes.
 */
using UnityEngine;
using Basic.Net.Protocol;
using System;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic;
using System.Security.Cryptography;

public class LoginProxy : PureMVC.Patterns.Proxy
{
    public static new string NAME = "LoginProxy";
	/// <summary>
	/// Minimum gap, in TimeManager.GetTimeInterval(0) units, between two server-list refreshes.
	/// </summary>
	private const int UPDATE_SERVER_LIST_INTERVAL = 5;
    /// <summary>
    /// EnterView skips its enter click while this is true; both login replies set it back to false.
    /// </summary>
    public bool isLogining = false;
    private bool _isCenterServerConnected = false;
    /// <summary>
    /// Set only by a successful SDK login; until then PlatformLogin always starts the SDK login.
    /// </summary>
    private bool _isPlatformLogined = false;
    private int _lastUpdateServerListTime = 0;
    private ServerList[] _serverLists;
    private string _notice;
    private string _firstActive = "firstActive";
    private int _isActive = 1;
    private string _registerCompelete = "registerCompelete";

    public LoginProxy()
        : base(NAME)
    {

    }

    public bool isCenterServerConnected
    {
        get { return _isCenterServerConnected; }
    }

    public ServerList[] serverLists
    {
        get { return _serverLists; }
    }

    public string notice
    {
        get { return _notice; }
    }

    /// <summary>
    /// Listeners must be in place before any request goes out, since every reply arrives through
    /// ProtocolManager; OnRemove drops the same set.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<PlayerBaseData[]>>((int)PtType.PlatformLogin, _OnPlatformLoginComplete);
        ProtocolManager.AddListener<PtAction<CreatRoleResult>>((int)PtType.CreateRole, _OnCreateRoleComplete);
        ProtocolManager.AddListener<PtAction<EnterGameDown>>((int)PtType.EnterGame, _OnEnterGameComplete);
		ProtocolManager.AddListener<PtAction<Get_server_listDown>>((int)PtType.PlatformLoginServerList, _OnGetServerListComplete);
        ProtocolManager.AddListener<PtAction<PlayerQzoneData[]>>((int)PtType.QzonePlatformLogin, _OnQzonePlatformLoginComplete);
        InitActive();
    }
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<PlayerBaseData[]>>((int)PtType.PlatformLogin, _OnPlatformLoginComplete);
        ProtocolManager.RemoveListener<PtAction<PlayerQzoneData[]>>((int)PtType.QzonePlatformLogin, _OnQzonePlatformLoginComplete);
        ProtocolManager.RemoveListener<PtAction<CreatRoleResult>>((int)PtType.CreateRole, _OnCreateRoleComplete);
		ProtocolManager.RemoveListener<PtAction<EnterGameDown>>((int)PtType.EnterGame, _OnEnterGameComplete);
		ProtocolManager.RemoveListener<PtAction<Get_server_listDown>>((int)PtType.PlatformLoginServerList, _OnGetServerListComplete);
    }

    private void InitActive()
    {
    }

    /// <summary>
    /// down is read only when errCode is 0; it then sets the time zone and system time from the
    /// server.
    /// </summary>
    private void _OnEnterGameComplete(int errCode, EnterGameDown down = null)
    {
        if (errCode == 0)
        {
            Log.Debug("_OnEnterGameComplete");
            PlayerManager.instance.EndEnterGame();
            LoginPrepareProgressPanel.UpdateProgress(LoginPrepareProgressPanel.Phase.Connect);

            TimeManager.instance.CurTimeZone = down.curTimeZone;
            TimeManager.instance.SetSystemTime(down.curTime);
        }
    }
    /// <summary>
    /// Registers both success and failure handlers, logs action 4001, then lets the SDK try a
    /// silent login.
    /// </summary>
    private void _LoginPlatform()
    {
        Log.Debug("_LoginPlatform");
        SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, _msgLoginFail);
        HttpHelper.HttpRequest(4001, "log_player_action");
        SDKHelper.instance.AutoLogin();
    }

    private void _msgLoginSuccess()
    {
        Log.Debug("--------------- _msgLoginSuccess");
        // Clears the SDK handlers so a later SDK callback can't repeat this sequence.
        SDKHelper.instance.SetLoginHandler(null, null);
        Debug.Log("--1-------1------ _msgLoginSuccess");

        // When a LoginForeignPanel is open, it is recycled and the enter button and logo hidden by
        // EnterView._Init for FB and Kakao are shown again.
        LoginForeignPanel foreignPanel = UIUtil.GetPanel<LoginForeignPanel>();
        if (foreignPanel != null)
        {
            Pool.Recycle(foreignPanel.gameObject);
            UIUtil.GetPanel<EnterView>().btnEnter.gameObject.SetActive(true);
            UIUtil.GetPanel<EnterView>().GoLogo.SetActive(true);
        }
        Debug.Log("--1-------2------ _msgLoginSuccess");
        WebLoginPanel webpanel = UIUtil.GetPanel<WebLoginPanel>();
        if (webpanel != null)
        {
            Pool.Recycle(webpanel.gameObject);
        }
        Debug.Log("--1-------3------ _msgLoginSuccess");

        _isPlatformLogined = true;
        Debug.Log("--1-------4------ _msgLoginSuccess");

        LoadingPanel.ShowLoading(OTManager.Get("hint_loading"), true);
        // The handler is attached before Connect so the connected event can't be missed;
        // _OnSocketConnected removes it itself.
        SocketWacher.instance.socketConnected += new Action(_OnSocketConnected);
        SocketWacher.instance.Connect(GameConfig.IP, GameConfig.PORT);
        Debug.Log("--1-------5------ _msgLoginSuccess");

        // Raises any LoadPanel under the 2D UI layer to depth 50.
        LoadPanel loadingPanel = Scene.Instance.uiLayer2D.GetComponentInChildren<LoadPanel>();
        if (loadingPanel != null)
        {
            loadingPanel.SetDepth(50);
        }
        Debug.Log("--1------6------- _msgLoginSuccess");
    }

    /// <summary>
    /// Re-registers only the success handler and opens the SDK's login view, so a further failure
    /// has no handler here.
    /// </summary>
    private void _msgLoginFail()
    {
        Log.Debug("--------------- log fail");
        SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, null);
        SDKHelper.instance.ShowLoginView();
    }

    /// <summary>
    /// On success this stores the account fields and the list, picks the game server, and sends
    /// UPDATE_SERVER plus, when a notice exists, SHOW_LOGIN_NOTICE. On error it shows an alert
    /// whose OK quits the application.
    /// </summary>
    private void _OnGetServerListComplete(int errCode, Get_server_listDown down = null)
    {
        LoadingPanel.HideLoading();
        if (errCode == 0)
        {
            _isCenterServerConnected = true;
            AccountManager.instance.mainUserId = down.userId;
            Log.Debug("the down id------------------->" + down.userId);
            AccountManager.instance.mainPlatformId = down.platformId;
            Log.Debug("the platform id ----------------->" + down.platformId);
            AccountManager.instance.gameTick = down.gameTick;
            AccountManager.instance.serverTimeSinceLogin = down.serverTime;
            AccountManager.instance.fbBinded = down.isBinded;
            AccountManager.instance.BindedPlatformId = down.BindedPlatformId;
            Log.Debug("the Down BindedPlatformId ----------------->" + AccountManager.instance.BindedPlatformId);
            AccountManager.instance.BindedUserId = down.BindedUserId;
            Log.Debug("the Down BindedUserId ----------------->" + AccountManager.instance.BindedUserId);
            _serverLists = down.serverList;
            _notice = down.notice;
			// With no login history, the server matching gameServerNo is taken, or the first one
			// when gameServerNo is 0. With history, the server matching its first entry is taken.
			// An empty history array picks nothing here.
			if(down.hadLoginServerList == null)
			{
	            if (AccountManager.instance.gameServerNo != 0)
	            {
	                foreach (ServerList serverList in _serverLists)
	                {
	                    if (serverList.serverNo == AccountManager.instance.gameServerNo)
	                    {
	                        AccountManager.instance.gameServer = serverList;
	                        break;
	                    }
	                }
	            }
	            else
	            {
	                // Indexing [0] here and in the fallback below needs at least one entry in the
	                // server list.
	                AccountManager.instance.gameServer = _serverLists[0];
	            }

			}
			else if(down.hadLoginServerList.Length > 0)
			{
				foreach(ServerList serverList in _serverLists)
				{
					if (serverList.serverNo == down.hadLoginServerList[0])
					{
						AccountManager.instance.gameServer = serverList;
						break;
					}
				}
			}
            
            // Falls back to the first server when nothing matched and no server was chosen
            // earlier.
            if (AccountManager.instance.gameServer == null)
            {
                AccountManager.instance.gameServer = _serverLists[0];
            }
            SendNotification("UPDATE_SERVER");
            if (!string.IsNullOrEmpty(_notice))
            {
                SendNotification("SHOW_LOGIN_NOTICE");
            }
        }
        else
        {
            GameObject go = Pool.GetUI("GUI_Alert_BtnOK");
            Alert alert = go.GetComponent<Alert>();
            // The alert text is the localized string keyed by the error code as text.
            alert.content = OTManager.Get(errCode.ToString());
            alert.RegisterOnOK(Application.Quit);
        }
    }

    /// <summary>
    /// Runs once per Connect call. With a server list already in hand, it pairs the entry view with
    /// the progress panel and sends the platform login to the game server; otherwise it requests
    /// the server list.
    /// </summary>
    private void _OnSocketConnected()
    {
        // Unsubscribing first keeps the handlers attached by each Connect from piling up and
        // firing again on later connections.
        SocketWacher.instance.socketConnected -= _OnSocketConnected;

        if (_isCenterServerConnected)
        {
            SendNotification("PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL");
            LoginPrepareProgressPanel.Show();
            Debug.Log("LoginProxy connect to game zone");
            PlatformLoginUp up = new PlatformLoginUp();
            up.sn = AccountManager.instance.gameServer.serverNo;
            up.gameId = AccountManager.instance.mainPlatformId;
            up.time = AccountManager.instance.serverTimeSinceLogin;
            up.platformAccount = AccountManager.instance.mainUserId;
            up.ticket = AccountManager.instance.gameTick;
			up.loginWay = GameConfig.LOGINWAY;
            ProtocolManager.instance.SendMessage((int)PtType.PlatformLogin, up);
        }
        else
        {
            Debug.Log("LoginProxy connect to center server");
            _GetServerList();
        }
    }

    private void _LoginQzonePlatform()
    {
        ProtocolManager.instance.SendMessage((int)PtType.QzonePlatformLogin, AccountManager.instance.QzoneUrlInfo);
    }

    /// <summary>
    /// Builds the server-list request. accName falls back to the device UDID when no platform
    /// account is set, and curTime is a fresh random nonce.
    /// </summary>
    private void _GetServerList()
    {
        Log.Debug("----------------------------------------------------------------------- _GetServetList");
        Get_server_listUp up = new Get_server_listUp();
        up.platform = GameConfig.PLATFORM.ToString();
        up.accId = GameConfig.PLATFORM_GAMEID;
        up.accName = string.IsNullOrEmpty(GameConfig.PLATFORMACCOUNT) ? AccountManager.instance.UDID : GameConfig.PLATFORMACCOUNT;
        up.curTime = _NextNonce();

		Debug.Log("------------------------------------GameConfig Platform : " + up.platform);
        // The signature covers accId, accName and the nonce, joined as text with a fixed suffix,
        // and is hashed through MD5Util.Encrypt.
        string needmd5Text = up.accId + up.accName + up.curTime.ToString() + "LOGIN_SIGN_SALT_PLACEHOLDER";
        up.md5Tick = MD5Util.Encrypt(needmd5Text, true);
		up.token = string.IsNullOrEmpty(GameConfig.TOKEN) ? string.Empty : GameConfig.TOKEN;
        up.versionType = GameConfig.VERSION_TYPE;
        Log.Debug("------------------------------------GameConfig platform game id: " + GameConfig.PLATFORM_GAMEID);
        Log.Debug("------------------------------------GameConfig platform game id: " + up.accId);
        Log.Debug("------------------------------------accName : " + up.accName);
        Log.Debug("------------------------------------curTime : " + up.curTime.ToString());
        Log.Debug("------------------------------------token : " + (string.IsNullOrEmpty(up.token) ? "<empty>" : "<hidden>"));
        Log.Debug("------------------------------------ChannelID: " + up.channelId);
        up.clientVersion = GameConfig.VERSION;
        up.channelId = string.IsNullOrEmpty(GameConfig.CHANELID) ? string.Empty : GameConfig.CHANELID;
		up.loginWay = GameConfig.LOGINWAY;
        up.channelLabel = (short)GameConfig.CHANNEL_LABEL;
        ProtocolManager.Send((int)PtType.PlatformLoginServerList, up);
    }

    /// <summary>
    /// Returns a cryptographically random value in 0..int.MaxValue-1: four random bytes are read as
    /// a uint and reduced mod int.MaxValue, so 4294967295 becomes 1.
    /// </summary>
    private static int _NextNonce()
    {
        byte[] bytes = new byte[4];
        RandomNumberGenerator rng = RandomNumberGenerator.Create();
        rng.GetBytes(bytes);
        return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)int.MaxValue);
    }

    /// <summary>
    /// Clearing _isCenterServerConnected makes the next socket connection fetch a fresh server
    /// list; the SDK view is opened with only a success handler.
    /// </summary>
    public void ChangePlatformAccout()
    {
        _isCenterServerConnected = false;
        if (!_isCenterServerConnected)
        {
            SDKHelper.instance.SetLoginHandler(_msgLoginSuccess,null);
        }
        SDKHelper.instance.ShowLoginView();
    }

    /// <summary>
    /// The checks run in order: SDK login, center-server list, then gameServer.status. Status 0 or
    /// 4 shows the maintenance hint and status 1 the waiting hint, and both ask for a list refresh.
    /// Any other status goes on to connect to the game server.
    /// </summary>
    public void PlatformLogin()
    {
		if(!_isPlatformLogined)
		{
			_LoginPlatform();
		}
		else if(!_isCenterServerConnected)
		{
			Log.Error("does not connect center server!");
		}
		else if(AccountManager.instance.gameServer.status == 0 || AccountManager.instance.gameServer.status == 4)
		{
			Hint.Show(OTManager.Get("hint_server_is_in_maintaining"));
            ReflushServerList();
		}
		else if(AccountManager.instance.gameServer.status == 1)
		{
			Hint.Show(OTManager.Get("hint_server_is_in_waiting"));
            ReflushServerList();
		}
		else
		{
			// Sends message 65001 with the account and server number on the current connection
			// before that socket is closed.
			Send_enter_server_listUp up = new Send_enter_server_listUp();
			up.platformId = AccountManager.instance.mainPlatformId;
			up.userId = AccountManager.instance.mainUserId;
			up.serverNo = AccountManager.instance.gameServer.serverNo;
			ProtocolManager.instance.SendMessage(65001, up );

			// Closes an open socket so Connect starts a fresh connection to the game server.
			if (SocketManager.instance.socket.Connected )
			{
				SocketManager.instance.socket.Close(true);
			}
			SocketWacher.instance.socketConnected += new Action(_OnSocketConnected);
			SocketWacher.instance.Connect(NetUtil.GetIPByDns(AccountManager.instance.gameServer.serverIp), AccountManager.instance.gameServer.serverPort);
		}
    }

    /// <summary>
    /// Throttled refresh: with the last refresh at 100, a call at 105 does nothing (5 is not &gt;
    /// 5), while one at 106 reconnects to the center server and fetches the list again.
    /// </summary>
    public void ReflushServerList()
    {
        if (TimeManager.instance.GetTimeInterval(0) - _lastUpdateServerListTime > UPDATE_SERVER_LIST_INTERVAL)
        {
            _lastUpdateServerListTime = (int)TimeManager.instance.GetTimeInterval(0);
            // Clearing the flag makes _OnSocketConnected request the server list instead of the
            // platform login.
            _isCenterServerConnected = false;
            SocketWacher.instance.socketConnected += new Action(_OnSocketConnected);
            SocketWacher.instance.Connect(GameConfig.IP, GameConfig.PORT);
        }
    }


    /// <summary>
    /// Enters with the first returned player's id, or creates a role when the list is null or
    /// empty. Errors are only logged.
    /// </summary>
    private void _OnPlatformLoginComplete(int errCode, PlayerBaseData[] data = null)
    {
        isLogining = false;
        if (errCode == 0)
        {
            if (data != null && data.Length > 0)
            {
                _EnterGame(data[0].id);
            }
            else
            {
                _CreateRole();
            }
        }
        else
        {
            Log.Error("LoginProxy::_OnLoginComplete errCode:" + errCode);
        }
    }

    /// <summary>
    /// Only clears the login flag and logs the reply.
    /// </summary>
    private void _OnQzonePlatformLoginComplete(int errCode, PlayerQzoneData[] data = null)
    {
        isLogining = false;
        Debug.Log("LoginProxy _OnQzonePlatformLoginComplete");
    }

    private void _CreateRole()
    {
        CreatRole entity = new CreatRole();
        entity.sn = AccountManager.instance.gameServer.serverNo;
        ProtocolManager.instance.SendMessage((int)PtType.CreateRole, entity);
    }

    /// <summary>
    /// A new role marks the player as registered, reports the creation through the SDK, then enters
    /// with the returned id.
    /// </summary>
    private void _OnCreateRoleComplete(int errCode, CreatRoleResult down = null)
    {
        if (errCode == 0)
        {
            PlayerManager.instance.isRegister = true;
            SDKHelper.instance.SendUserInfoToLJ(SDKHelper.MessageType.createRole);
            _EnterGame(down.id);
        }
    }

    private void _EnterGame(long playerId)
    {
        // Binds the player id as the push alias only when the SDK parent enables JPush.
        if (SDKHelper.instance.sdkParent.useJPush)
        {
            JPush.JPushBinding.setAlias(playerId.ToString());
        }

        PlayerManager.instance.BeginEnterGame(playerId);
        EnterGameEntity entity = new EnterGameEntity();
        entity.sn = AccountManager.instance.gameServer.serverNo;
        entity.playerId = playerId;
        entity.BindPlatform = GameConfig.PLATFORM_GAMEID;
        entity.BindUserId = GameConfig.PLATFORMACCOUNT;
        entity.UserName = SDKHelper.instance.socialUserName;
        entity.FromDevice = AccountManager.instance.devicesInfo;
        ProtocolManager.instance.SendMessage((int)PtType.EnterGame, entity);
    }
}
