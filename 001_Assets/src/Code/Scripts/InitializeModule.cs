/*
 * Bootstraps the client. _Start caps the frame rate, turns off multi-touch, scales the touch
 * thresholds, and initializes the event, socket, protocol and bridge managers. _StartLogin
 * initializes the account and guild managers, installs SimpleSender as the protocol manager's
 * offline sender, loads the text asset for the configured language and sends a click-log request.
 * Town setup then builds the game scene, starts audio, adds the UI module and enters the login
 * module. Finally a coroutine either shows a forced-update alert or starts platform login.
 */
using UnityEngine;
using System.Collections;

using Basic.Managers;
using Basic.Managers.Helper;
using Basic.Configs;
using Basic.Interfaces;
using PureMVC.Patterns;
using Helper;


public class InitializeModule : BaseModule
{
    public InitializeModule() : base(null) { }

    protected override void _Start()
    {
        Application.targetFrameRate = GameConfig.FRAME_RATE;
        Input.multiTouchEnabled = false;
        _PixToDbAdapter();

        EventManager.instance.Init();
        SocketManager.instance.Init();
        ProtocolManager.instance.Init(System.Reflection.Assembly.GetExecutingAssembly());
        AncientBridge.instance.Init(System.Reflection.Assembly.GetExecutingAssembly());

        _StartLogin();
    }

    private void _PixToDbAdapter()
    {
        //为了方便开发，那些标记为db的量，在手机上一个像素是如何接近的，需要进行自适应

        UICamera cameraUI = Scene.Instance.uiCamera2D.gameObject.GetComponent<UICamera>();
        UICamera camera3D = Scene.Instance.uiCamera3D.gameObject.GetComponent<UICamera>();
        //UICamera触摸阀值
        cameraUI.touchClickThreshold = GameConfig.instance.touchClickMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
        cameraUI.touchDragThreshold = GameConfig.instance.touchDragMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
        //3DUICamera触摸阀值
        camera3D.touchClickThreshold = GameConfig.instance.touchClickMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
        camera3D.touchDragThreshold = GameConfig.instance.touchDragMindis * AspectUtility.screenWidth / GameConfig.UISIZE.x;
    }

    #region 游戏登陆
    private void _StartLogin()
    {
        AccountManager.instance.Init();
        GuildManager.instance.Init();

        // SimpleSender's constructor registers receive and reconnect handlers with the protocol
        // manager, so it is created after ProtocolManager.Init.
        ProtocolManager.instance.offlineSender = new SimpleSender();

        string ot = Resourcer.Get<TextAsset>("OT_" + GameConfig.LANGUAGE).text;
        OTManager.instance.AddOT(ot);
        JZLocalize.Init(OTManager.instance);

		//统计点击量
		HttpHelper.HttpRequest (4000, "log_player_action");

        _GotoTownModule();
    }

    private void _GotoTownModule()
    {
        // Scene UI
        GameObject GUI_Camera = Pool.Get("SCENE_Game", "GUI");

        GUI_Camera.AddComponent<GameScene>();

        Audio.Init();

        ModuleManager.instance.AddAdditionalModule(typeof(UIModule), null);

        // 初始界面
        ModuleManager.instance.GotoModule(typeof(LoginModule), null, null);

        Engine.Instance.StartCoroutine(_WaitEnvironmentOK());
    }

    IEnumerator _WaitEnvironmentOK()
    {
        // The version check runs two frames after the login module has been entered.
        yield return null;
        yield return null;

        // 检查是否强制更新包
        if (Engine.Instance.versionManager.version != null && 
            Engine.Instance.versionManager.version.other != null && 
            Engine.Instance.versionManager.version.other.Length > 0)
        {
            // If any version entry has the key update_package, an alert appears that neither OK
            // nor the mask closes, and platform login is skipped.
            if (System.Array.Exists(Engine.Instance.versionManager.version.other, it => it.key == "update_package"))
            { 
                var alert = Pool.GetUI<Alert>("GUI_Alert_BtnOK");
                alert.isClickOKToClose = false;
                alert.isMaskEnableTouch = false;
                alert.content = OTManager.Get("updatePackage");
                alert.RegisterOnOK(_OnUpdatePackage);
                yield break;
            }
        }

        // 客户端-->服务器
        LoginProxy registerProxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        if (registerProxy != null)
        {
            registerProxy.PlatformLogin();
        }
    }

    void _OnUpdatePackage()
    {
        // Find takes the first entry with that key. A non-empty value is opened before quitting;
        // otherwise the app just quits.
        string url = System.Array.Find(Engine.Instance.versionManager.version.other, it => it.key == "update_package").value;
        if (url != null && !string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
            Application.Quit();
        }
        else
        {
            Application.Quit();
        }
    }
    #endregion

    protected override void _Dispose()
    {
    }
}
