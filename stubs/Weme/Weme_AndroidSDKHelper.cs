// Stand-in for the Weme community SDK's Android helper (which can't be had here): it is added once and opened on
// request; there is no community screen to show.
public class Weme_AndroidSDKHelper
{
    private static Weme_AndroidSDKHelper _instance;
    public static Weme_AndroidSDKHelper instance { get { return _instance; } }

    public static void AddWemeSDK()
    {
        if (_instance == null)
        {
            _instance = new Weme_AndroidSDKHelper();
        }
    }

    public void OpenSDK()
    {
        UnityEngine.Debug.Log("Weme SDK opened");
    }
}
