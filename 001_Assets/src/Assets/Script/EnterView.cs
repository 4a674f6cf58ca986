/*
 * Drives the login entry screen. It reads its widgets through a lazily cached Layout_EnterView,
 * sets button visibility per SDK platform, shows the version and the chosen server, and passes
 * button clicks to the LoginProxy registered with the PureMVC facade. _Init wires the click
 * listeners and _Dispose removes the same ones, so the two must stay paired. The intro runs as
 * chained coroutines: _LoginAnim hides three widgets, spawns the pooled animation and starts
 * _PlayLoginMusic, then reveals the widgets through _FadeIn. CleanLoginAnim later returns that
 * animation to the pool.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System;
using Basic.Managers;
using PureMVC.Patterns;


/**
 * 游戏入口界面
 */
public class EnterView : Panel
{
    private Layout_EnterView _mLayout;
    private GameObject _loginAnimation;

    private float _lastClickBtnEnterTime = 0f;
    private float _minEnterCD = 5f;//登录游戏的cd时间

	private static string loginAnim2 = "login_animation_3d_idle";
	private static string loginAnim1 = "login_animation_3d_P";
	
    public EnterView()
    { 
    
    }
	/// <summary>
	/// Looks up Layout_EnterView once, on first access, and caches it in _mLayout; every widget
	/// property below reads through here, so none of them works before the component is on this
	/// GameObject.
	/// </summary>
	private Layout_EnterView _layout
	{
		get
		{
			if (null == _mLayout)
			{
				_mLayout = GetComponent<Layout_EnterView>();
			}
			return _mLayout;
		}
	}
	
	public UIButton btnEnter
	{
		get { return _layout.btnEnter;}
	}
	
	public UIButton  btnChangeAccount
	{
		get { return _layout.btnChangeAccount;}
	}
	
	public UIButton  btnSetting
	{
		get { return _layout.btnSetting; }
	}
	
	public UILabel num
	{
		get { return _layout.num;}
	}
	
	public UILabel server
	{
		get { return _layout.server;}
	}
	
	public UIButton  select
	{
		get { return _layout.select;}
	}
    public GameObject GoLogo
    {
        get { return _layout.GoLogo; }
    }

	/// <summary>
	/// Visibility depends on GameConfig.PLATFORM. btnSetting is null-checked everywhere because the
	/// layout may not have one, while btnChangeAccount, btnEnter, select and GoLogo are assumed to
	/// exist.
	/// </summary>
	protected override void _Init()
    {
        var comp = Pool.GetComponent<GameStatistics>(gameObject);
		switch(GameConfig.PLATFORM)
        {

			case SDKPlatform.CYOU:
				btnChangeAccount.gameObject.SetActive(false);
                if (btnSetting != null)
                {
                    btnSetting.gameObject.SetActive(false);
                }
                break;

			case SDKPlatform.PP:
				btnChangeAccount.gameObject.SetActive(false);
                if (btnSetting != null)
                {
                    btnSetting.gameObject.SetActive(GameConfig.CHANNEL_LABEL == SDKChannelLabel.T100 || GameConfig.CHANNEL_LABEL == SDKChannelLabel.T103);
                }
                break;

			case SDKPlatform.UC:
				btnChangeAccount.gameObject.SetActive(true);
                if (btnSetting != null)
                {
                    btnSetting.gameObject.SetActive(false);
                }
                break;

            // ONESTORE leaves every widget as the layout prefab set it.
            case SDKPlatform.ONESTORE:
                break;

            // FB and Kakao start with the enter button and logo hidden;
            // LoginProxy._msgLoginSuccess turns both back on after it recycles a
            // LoginForeignPanel.
            case SDKPlatform.FB:
            case SDKPlatform.Kakao:
                btnEnter.gameObject.SetActive(false);
                GoLogo.SetActive(false);
                break;

            default:
                btnEnter.gameObject.SetActive(true);
                GoLogo.SetActive(true);
                break;
        }
		
        // Each += here has a matching -= in _Dispose; adding a listener without removing it there
        // would leave the handler attached to the pooled button.
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickBtnEnter;
        Pool.GetComponent<UIEventListener>(select).onClick += _OnClickBtnSelect;
        Pool.GetComponent<UIEventListener>(btnChangeAccount).onClick += _OnClickBtnChangeAccount;
        if (btnSetting != null)
        {
            Pool.GetComponent<UIEventListener>(btnSetting).onClick += _OnClickSetting;
        }
		
        // BUNDLE_VERSION wins when it has text; for example, if it is null or empty and VERSION is
        // 1.2, the label shows the localized "version_no" prefix followed by 1.2.
        if (GameConfig.BUNDLE_VERSION == string.Empty || System.String.IsNullOrEmpty(GameConfig.BUNDLE_VERSION))
        {
            num.text = OTManager.Get("version_no") + GameConfig.VERSION;
        }
        else
        {
            num.text = OTManager.Get("version_no") + GameConfig.BUNDLE_VERSION;
        }

        // Fills the server label from whatever server AccountManager already holds, which may be
        // none yet.
        UpdateServer();
    }

	/// <summary>
	/// Hides the enter button's sprite and label plus the version label while the pooled intro
	/// animation plays, then after 5.5 seconds brings the three back through _FadeIn.
	/// </summary>
	private IEnumerator _LoginAnim()
    {
		UIWidget[] widgets = new UIWidget[3]{btnEnter.GetComponentInChildren<UISprite>(),btnEnter.GetComponentInChildren<UILabel>(),num};
		for(int i=0;i<widgets.Length;++i)
		{
			(widgets[i] as Component).gameObject.SetActive(false);
		}

		// The spawned object is kept so CleanLoginAnim can hand it back to the pool.
		_loginAnimation = Pool.Get(loginAnim1, "MAIN");
		StartCoroutine(_PlayLoginMusic());

        yield return new WaitForSeconds(5.5f);
		for(int i=0;i<widgets.Length;++i)
		{
			// Alpha is zeroed before reactivation so the widgets never show at full opacity before
			// the fade begins.
			widgets[i].alpha = 0;
			(widgets[i] as Component).gameObject.SetActive(true);
		}
        StartCoroutine(_FadeIn(widgets));
    }

	/// <summary>
	/// The waits are sequential, so "login_a" plays loginMusicClipA seconds after start and the
	/// login BGM plays loginMusicB seconds after that.
	/// </summary>
	private IEnumerator _PlayLoginMusic()
	{
		yield return new WaitForSeconds(GameConfig.instance.loginMusicClipA);
		Audio.PlayClip("login_a");

		yield return new WaitForSeconds(GameConfig.instance.loginMusicB);
		Audio.PlayLoginBGM();
	}

	/// <summary>
	/// Every widget gets the same alpha, Lerp(0, 1, elapsed seconds), so the fade lasts about one
	/// second: at 0.5 s all are at 0.5, and Lerp clamps at 1.
	/// </summary>
	private IEnumerator _FadeIn(UIWidget[] widgets)
    {
        float time = 0.0f;
        bool isWhile = true;
        while (isWhile)
        {
            yield return null;
            time += Time.deltaTime;
			for(int i=0;i<widgets.Length;++i)
			{
				widgets[i].alpha = Mathf.Lerp(0, 1, time);
				// Since all alphas are equal, checking only the last widget is enough to end the
				// loop once the fade is done.
				if(i == widgets.Length - 1 && widgets[i].alpha >= 1)
				{
					isWhile = false;
				}
			}
        }
    }
    /// <summary>
    /// Recycles the intro animation if one is live, clears the reference so a second call does
    /// nothing to the pool, and switches to the normal BGM.
    /// </summary>
    public void CleanLoginAnim()
    {
        if (_loginAnimation != null)
        {
            Pool.Recycle((GameObject)_loginAnimation);
            _loginAnimation = null;
        }
        Audio.PlayBGM();
    }


    /// <summary>
    /// Hides the entry buttons and the server selector so they don't sit over the login progress
    /// panel.
    /// </summary>
    public void PairToFitLoginPrepareProgressPanel()
    {
        if (btnEnter.gameObject.activeSelf)
        {
            btnEnter.gameObject.SetActive(false);
        }
        if (btnSetting != null && btnSetting.gameObject.activeSelf)
        {
            btnSetting.gameObject.SetActive(false);
        }
        if (btnChangeAccount.gameObject.activeSelf)
        {
            btnChangeAccount.gameObject.SetActive(false);
        }
        select.gameObject.SetActive(false);
    }

    private void _OnClickBtnChangeAccount(GameObject go)
    {
        LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        proxy.ChangePlatformAccout();
    }

    private void _OnCheckBoxChange()
    {

    }

    /// <summary>
    /// Shows "number name" for AccountManager's chosen server through the localized
    /// "server_number_name" format, and hides the selector when no server has been chosen.
    /// </summary>
    public void UpdateServer()
    {
        if (AccountManager.instance.gameServer != null)
        {
            server.text = OTManager.Get("server_number_name", AccountManager.instance.gameServer.serverNo.ToString(), AccountManager.instance.gameServer.serverName);
            select.gameObject.SetActive(true);
        }
        else
        {
            server.text = string.Empty;
            select.gameObject.SetActive(false);
        }
    }

    private void _OnClickBtnSelect(GameObject go)
    {
		// Logs action id 4003 through HttpHelper before anything else.
		HttpHelper.HttpRequest(4003, "log_player_action");
        LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        // The select panel opens only once LoginProxy has received a server list; before that the
        // click does nothing beyond the log request.
        if (proxy.serverLists != null)
        {
            select.gameObject.SetActive(false);
            Facade.Instance.SendNotification("SHOW_SELECT_PANEL");
        }
    }

    private void _OnClickBtnEnter(GameObject go)
    {
		HttpHelper.HttpRequest(4004, "log_player_action");
        LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        // Ignores the click while the proxy reports a login in progress.
        if (!proxy.isLogining)
        {
            proxy.PlatformLogin();
        }
    }


    private void _OnClickSetting(GameObject go)
    {
        if (GameConfig.LOGINWAY == (int)AccountManager.LoginWay.QQ_ZONE)
        {
        }
    }
    /// <summary>
    /// Removes exactly the listeners _Init added, keeping the same null check on btnSetting.
    /// </summary>
    protected override void _Dispose()
    {
		Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickBtnEnter;
		Pool.GetComponent<UIEventListener>(btnChangeAccount).onClick -= _OnClickBtnChangeAccount;
		Pool.GetComponent<UIEventListener>(select).onClick -= _OnClickBtnSelect;
        if (btnSetting != null)
        {
            Pool.GetComponent<UIEventListener>(btnSetting).onClick -= _OnClickSetting;
        }
    }
}
