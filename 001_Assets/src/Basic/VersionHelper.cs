using System;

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

    // 一个英雄的资源
    public void LoadHero(int tplID, Action callback)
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
}
