/*
 * Sets up the game's first scene once: Awake makes the 2D and 3D UI layers and the Engine, and
 * Start runs a chain where each step begins in the previous one's callback: load the version, mark
 * whether it changed, load the config, load the level-0 bundles, then enter the first module. A
 * failed step only logs an error.
 */
using System;
using System.Collections.Generic;
using Helper.Config;
using UnityEngine;

// The first scene's root: builds the UI layers and the Engine, checks the version and the
// bundle config, loads the base bundles, then enters the first module.
public partial class Scene : MonoBehaviour
{
    private const string _VERSION_KEY = "scene_version_value";

    private static Scene _instance;
    public static Scene Instance
    {
        get
        {
            return _instance;
        }
    }

    public Transform uiLayer2D;
    public Transform uiLayer3D;
    public Camera uiCamera2D;
    public Camera uiCamera3D;

    void Awake()
    {
        // A second Scene keeps out of the way; its Start also does nothing because _instance is
        // not it.
        if (_instance != null)
        {
            return;
        }
        _instance = this;

        uiLayer2D = _CreateLayer("UI2D", out uiCamera2D);
        uiLayer3D = _CreateLayer("UI3D", out uiCamera3D);

        new GameObject("Engine").AddComponent<Engine>();
        Engine.Instance.versionManager = VersionManager.instance;
    }

    void Start()
    {
        if (_instance == this)
        {
            Engine.Instance.versionManager.LoadVersion(_OnVersionLoaded, _OnLoadError);
        }
    }

    private Transform _CreateLayer(string name, out Camera camera)
    {
        GameObject layer = new GameObject(name);
        // The layers outlive scene loads.
        DontDestroyOnLoad(layer);

        GameObject goCamera = new GameObject("Camera");
        goCamera.transform.parent = layer.transform;
        camera = goCamera.AddComponent<Camera>();
        goCamera.AddComponent<UICamera>();

        return layer.transform;
    }

    private void _OnVersionLoaded()
    {
        int versionValue = Engine.Instance.versionManager.version.versionValue;
        // The version last seen is kept in PlayerPrefs: stored 12 and now 13 gives isNewVersion
        // true, then 13 is stored; with nothing stored the default 0 is compared.
        Engine.Instance.isNewVersion = PlayerPrefs.GetInt(_VERSION_KEY, 0) != versionValue;
        PlayerPrefs.SetInt(_VERSION_KEY, versionValue);

        Engine.Instance.versionManager.LoadConfig(_OnConfigLoaded, _OnLoadError);
    }

    private void _OnConfigLoaded()
    {
        VersionBundle[] bundles = Engine.Instance.versionManager.shouldLoadBundles ?? new VersionBundle[0];
        // Only level-0 bundles load here; VersionHelper loads the higher levels later.
        List<VersionBundle> baseBundles = new List<VersionBundle>(Array.FindAll(bundles, it => it.level == 0));
        Engine.Instance.bundleManger.Loads(baseBundles, _OnBundlesLoaded, _OnLoadError);
    }

    private void _OnBundlesLoaded()
    {
        _EnterFirstModule();
    }

    private void _OnLoadError()
    {
        Log.Error("Scene: the version, config or base bundles could not be loaded.");
    }

    partial void _EnterFirstModule();
}
