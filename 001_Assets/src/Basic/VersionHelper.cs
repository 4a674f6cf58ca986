using System;
using System.Collections.Generic;
using Basic.Managers;
using Helper.Config;
using UnityEngine;

// Gets the assets that a screen needs before it opens. Every asset is local here: nothing is downloaded,
// and the callback runs as soon as the data is ready.
public class VersionHelper
{
    private static VersionHelper _instance = new VersionHelper();
    public static VersionHelper instance
    {
        get { return _instance; }
    }

    // 战斗英雄的资源
    public void LoadFlightHero(MutualDotaData data, Action callback)
    {
        if (data != null && callback != null)
        {
            callback();
        }
    }

    // 英雄的资源
    public void LoadHero(int heroTplId, Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    public void AsyncLoad(string[] names, Action callback, bool showProgress)
    {
        if (callback != null)
        {
            callback();
        }
    }

    // 等级资源礼包: the bundles up to a level, recorded as downloaded for this version once loaded
    public bool IsFinishDownloadGift()
    {
        return PlayerPrefs.GetInt(_LEVEL_PREFIX + _GIFT_LEVEL, 0) >= Engine.Instance.versionManager.version.versionValue;
    }

    public bool IsDownloading()
    {
        foreach (IBundleLoader loader in Engine.Instance.bundleManger.GetAllBundleLoader().Values)
        {
            if (loader.versionBundle.level > 0 && loader.versionBundle.level <= _GIFT_LEVEL && !loader.isLoadComplete)
            {
                return true;
            }
        }
        return false;
    }

    public List<IBundleLoader> DownloadLevelAssetBundle(int level, Action callback)
    {
        VersionBundle[] bundles = Array.FindAll(Engine.Instance.versionManager.shouldLoadBundles ?? new VersionBundle[0], it => it.level > 0 && it.level <= level);
        Engine.Instance.bundleManger.Loads(new List<VersionBundle>(bundles), () =>
        {
            PlayerPrefs.SetInt(_LEVEL_PREFIX + level, Engine.Instance.versionManager.version.versionValue);
            if (callback != null) callback();
        }, null);
        List<IBundleLoader> loaders = new List<IBundleLoader>();
        foreach (VersionBundle bundle in bundles)
        {
            loaders.Add(Engine.Instance.bundleManger.GetAllBundleLoader()[bundle.id]);
        }
        return loaders;
    }

    private const int _GIFT_LEVEL = 9;
    private const string _LEVEL_PREFIX = "resource_update_"; // as the loading panel records a level's bundles
}
