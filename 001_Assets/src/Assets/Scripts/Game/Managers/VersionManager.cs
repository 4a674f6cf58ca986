/*
 * Reads a JSON version descriptor and then picks the list of bundles to load, in that order.
 * LoadVersion downloads the version text with WWW on a coroutine hosted by Main.instance and
 * stores it in _version. LoadConfig compares versionValue against three sources in turn: a cached
 * file under CACHE_ASSETS_PATH, then a TextAsset in Resources, then a downloaded config that is
 * written back to the cache. LoadConfig reads _version.versionValue, so LoadVersion must have
 * succeeded first. GetVersionBundle then searches whichever bundle array was chosen.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using Helper.Config;
using JsonFx.Json;

public class VersionManager : IVersionManager
{
    private const string _LOCAL_CACHE_CONFIG = "version_config.dat";
    private const string _LOCAL_RES_CONFIG = "MAIN/config";
    private const string _VERSION_FILE_NAME = "version.txt";
    private const string _CONFIG_FILE_NAME = "config.txt";
    /// <summary>
    /// The static initializer runs the private constructor while _instance is still null, so the
    /// guard passes once; any later construction throws.
    /// </summary>
    private static VersionManager _instance = new VersionManager();
    public static VersionManager instance
    {
        get
        {
            return _instance;
        }
    }

    private VersionManager()
    {
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get VersionManager.");
        }
        // With USE_RESOURCES an empty array is set, so GetVersionBundle gets null from Array.Find
        // instead of logging the missing-config error.
        if (GameConfig.USE_RESOURCES)
        {
            _shouldLoadBundles = new VersionBundle[0];
        }
    }

    private VersionConfig _version;
    public VersionConfig version
    {
        get
        {
            return _version;
        }
    }

    private VersionBundle[] _shouldLoadBundles;
    public VersionBundle[] shouldLoadBundles
    {
        get
        {
            return _shouldLoadBundles;
        }
    }

    //检查版本号
    public void LoadVersion(Action onComplete, Action onError)
    {
        // Coroutines need a live MonoBehaviour, so Main.Awake must already have set Main.instance;
        // if it is null this line throws NullReferenceException.
        Main.instance.StartCoroutine(_LoadVersion(onComplete, onError));
    }
    private IEnumerator _LoadVersion(Action onComplete, Action onError)
    {
        // Appending the current tick count makes each remote URL differ, so an HTTP cache keyed on
        // the URL cannot return an earlier copy.
        string url = GameConfig.instance.isLocalVersion ? GameConfig.DATA_PATH + _VERSION_FILE_NAME : GameConfig.HOST + "version.txt?" + DateTime.Now.Ticks.ToString();
        WWW loader = new WWW(url);
        yield return loader;

        if (string.IsNullOrEmpty(loader.error))
        {
            // _version is replaced only on success; after an error the previous value, possibly
            // null, stays.
            _version = JsonReader.Deserialize<VersionConfig>(loader.text);

            if (onComplete != null) onComplete();

        }
        else
        {
			Log.Error (url + " : " + loader.error);
            if (onError != null) onError();
        }
    }

    //检查资源包的更新
    public void LoadConfig(Action onComplete, Action onError)
    {
        VersionBundleConfig cacheConfig = _Read(_LOCAL_CACHE_CONFIG);
        // The cache wins when its version is equal or newer: with cache 5 and server 5 it is used;
        // with cache 4 control falls through to the built-in config.
        if (cacheConfig != null && cacheConfig.versionValue >= _version.versionValue)
        {
            _shouldLoadBundles = cacheConfig.bundles;
            // onComplete and onError are called here without null checks, so callers must pass
            // both as non-null.
            onComplete();
        }
        else
        {
            TextAsset resConfig = Resources.Load<TextAsset>(_LOCAL_RES_CONFIG);
            if (resConfig != null && !string.IsNullOrEmpty(resConfig.text))
            {
                cacheConfig = JsonReader.Deserialize<VersionBundleConfig>(resConfig.text);
                if (cacheConfig.versionValue >= version.versionValue)
                {
                    _shouldLoadBundles = cacheConfig.bundles;
                    onComplete();
                }
                else
                {
                    // Only this branch finishes asynchronously; the other branches call back
                    // before LoadConfig returns.
                    Main.instance.StartCoroutine(_LoadConfig(onComplete, onError));
                }
            }
            else
            {
                Log.Error("读取本地config文件失败");
                // A missing or empty built-in config ends in onError without trying the download.
                onError();
            }
        }
    }
    private IEnumerator _LoadConfig(Action onComplete, Action onError)
    {
        string url = GameConfig.instance.isLocalVersion ? GameConfig.DATA_PATH + _CONFIG_FILE_NAME : GameConfig.HOST + "config.txt?" + DateTime.Now.Ticks.ToString();
        WWW loader = new WWW(url);
        yield return loader;

        if (string.IsNullOrEmpty(loader.error))
        {
            VersionBundleConfig config = JsonReader.Deserialize<VersionBundleConfig>(loader.text);
            // The downloaded list is taken without comparing its version to _version.
            _shouldLoadBundles = config.bundles;

            if (onComplete != null) onComplete();

            // The cache is written after onComplete, so an exception thrown by the callback ends
            // the coroutine before the file is saved.
            _Write(_LOCAL_CACHE_CONFIG, config);
        }
        else
        {
			Log.Error (loader.error);
            if (onError != null) onError();
        }
    }
    public VersionBundle GetVersionBundle(string id)
    {
        if (_shouldLoadBundles == null)
        {
            Debug.LogError("VersionManager:GetVersion - Not exist VersionConfig");
            return null;
        }

        // Array.Find returns the first bundle whose id matches (ordinal string equality) or null
        // when none does.
        return Array.Find(_shouldLoadBundles, (VersionBundle it) =>
        {
            return it.id == id;
        });
    }

    //读取
    private VersionBundleConfig _Read(string url)
    {
        string path = GameConfig.CACHE_ASSETS_PATH + url;

        try
        {
            if (File.Exists(path))
            {
                StreamReader stream = null;
                stream = File.OpenText(path);

                string text = stream.ReadToEnd();
                stream.Close();

                return JsonReader.Deserialize<VersionBundleConfig>(text);
            }
        }
        catch (Exception error)
        {
            // Read or parse failures are logged and return null, which LoadConfig treats like a
            // missing cache.
            Log.Error("VersionManager:Read - Error: " + error.Message);
            return null;
        }

        return null;
    }

    //写入
    private void _Write(string url, VersionBundleConfig config)
    {
        string path = GameConfig.CACHE_ASSETS_PATH + url;

        try
        {
            StreamWriter stream = null;

            FileInfo fi = new FileInfo(path);
            if (!fi.Exists)
            {
                // The directory is everything before the last '/'; a path with no '/' makes
                // Substring(0, -1) throw, and that exception is caught and logged below.
                string dirPath = path.Substring(0, path.LastIndexOf('/'));
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                
                stream = fi.CreateText();
            }
            else
            {
                // Deleting and recreating the file makes the new JSON replace the old contents
                // completely.
                fi.Delete();
                fi = new FileInfo(path);
                stream = fi.CreateText();
            }

            string text = JsonWriter.Serialize(config);
            stream.Write(text);
            stream.Close();
            stream.Dispose();
        }
        catch (Exception error)
        {
			Log.Error("VersionManager:Write - Error: " + error.Message);
        }
    }
}
