/*
 * The static settings are built once, in the static constructor that runs on the class's first
 * use. GameConfig.txt from Resources is split into a key/value table, then each field is read from
 * it through _Get with its default. The instance fields are filled the same way into the single
 * instance. A value that fails to parse throws inside the static constructor, and the class cannot
 * be used after that.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

// The client's settings, read from Resources/GameConfig.txt (one "key=value" a line, "#" starts a comment line);
// a key left out or empty keeps the default given here. The static fields can be set (tests point PORT elsewhere).
public class GameConfig
{
    public static string IP;
    public static int PORT;
    public static string HOST;
    public static string VERSION;
    public static string BUNDLE_VERSION;
    public static Language LANGUAGE;
    public static SDKPlatform PLATFORM;
    public static long PLATFORM_GAMEID;
    public static string PLATFORMACCOUNT;
    public static byte LOGINWAY;
    public static string TOKEN;
    public static string CHANELID;
    public static SDKChannelLabel CHANNEL_LABEL;
    public static byte VERSION_TYPE;
    public static bool USE_RESOURCES;
    public static bool ISSIMULATOR;
    public static int FRAME_RATE;
    public static string DATA_PATH;
    public static string CACHE_ASSETS_PATH;

    // Size of the UI in UI units, and width of the battle field.
    public static readonly Vector2 UISIZE = new Vector2(1136f, 640f);
    public const float BATTLE_WIDTH = 35f;

    public static readonly GameConfig instance;

    public bool hasToturial;
    public bool hasWemeSDK;
    public bool isLocalVersion;
    public float loginMusicClipA;
    public float loginMusicB;
    public float touchClickMindis;
    public float touchDragMindis;

    private static Dictionary<string, string> _settings;

    static GameConfig()
    {
        _settings = new Dictionary<string, string>();
        TextAsset file = Resources.Load<TextAsset>("GameConfig");
        if (file != null)
        {
            // Lines are split on '\n' and trimmed, which also drops a trailing '\r' from Windows
            // line ends.
            foreach (string raw in file.text.Split('\n'))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                // Only the first '=' splits, so "HOST=a=b" gives key HOST and value "a=b"; a line
                // starting with '=' or lacking one is skipped, and a repeated key keeps its last
                // value.
                if (!line.StartsWith("#") && eq > 0)
                {
                    _settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }
        // Default cache folder: a zszb folder under the system temp path, with a trailing slash.
        string dataPath = Path.Combine(Path.GetTempPath(), "zszb") + "/";

        IP = _Get("IP", "127.0.0.1");
        // int.Parse here uses the current culture; the floats below go through _Float with the
        // invariant culture, so "0.5" reads the same on every device.
        PORT = int.Parse(_Get("PORT", "7301"));
        HOST = _Get("HOST", string.Empty);
        VERSION = _Get("VERSION", "1.0.0");
        BUNDLE_VERSION = _Get("BUNDLE_VERSION", string.Empty);
        // Enum.Parse is case-sensitive here, so the text must match a member name exactly, e.g.
        // EN_US.
        LANGUAGE = (Language)Enum.Parse(typeof(Language), _Get("LANGUAGE", "ZH_CN"));
        PLATFORM = (SDKPlatform)Enum.Parse(typeof(SDKPlatform), _Get("PLATFORM", "zalmerio"));
        PLATFORM_GAMEID = long.Parse(_Get("PLATFORM_GAMEID", "0"));
        PLATFORMACCOUNT = _Get("PLATFORMACCOUNT", string.Empty);
        LOGINWAY = byte.Parse(_Get("LOGINWAY", "0"));
        TOKEN = _Get("TOKEN", string.Empty);
        CHANELID = _Get("CHANELID", string.Empty);
        CHANNEL_LABEL = (SDKChannelLabel)Enum.Parse(typeof(SDKChannelLabel), _Get("CHANNEL_LABEL", "T100"));
        VERSION_TYPE = byte.Parse(_Get("VERSION_TYPE", "0"));
        USE_RESOURCES = bool.Parse(_Get("USE_RESOURCES", "true"));
        ISSIMULATOR = bool.Parse(_Get("ISSIMULATOR", "false"));
        FRAME_RATE = int.Parse(_Get("FRAME_RATE", "30"));
        DATA_PATH = _Get("DATA_PATH", Application.streamingAssetsPath + "/");
        CACHE_ASSETS_PATH = _Get("CACHE_ASSETS_PATH", dataPath);

        instance = new GameConfig();
        instance.hasToturial = bool.Parse(_Get("hasToturial", "false"));
        instance.hasWemeSDK = bool.Parse(_Get("hasWemeSDK", "false"));
        instance.isLocalVersion = bool.Parse(_Get("isLocalVersion", "true"));
        instance.loginMusicClipA = _Float("loginMusicClipA", "0.5");
        instance.loginMusicB = _Float("loginMusicB", "2.5");
        instance.touchClickMindis = _Float("touchClickMindis", "40");
        instance.touchDragMindis = _Float("touchDragMindis", "40");
    }

    private static string _Get(string key, string defaultValue)
    {
        string value;
        // A key that is missing or has an empty value ("HOST=") gives the default.
        return _settings.TryGetValue(key, out value) && value.Length > 0 ? value : defaultValue;
    }

    private static float _Float(string key, string defaultValue)
    {
        return float.Parse(_Get(key, defaultValue), CultureInfo.InvariantCulture);
    }
}
