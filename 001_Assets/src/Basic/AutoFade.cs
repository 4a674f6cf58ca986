using System.Collections;
using UnityEngine;

// Fades the screen out and in around a level change. Nothing is drawn and there are no engine
// scenes here, so a fade is the time it takes, during which Fading is true.
public class AutoFade : MonoBehaviour
{
    private static AutoFade _instance;
    private bool _fading;

    public static bool Fading
    {
        get
        {
            return _instance != null && _instance._fading;
        }
    }

    private static AutoFade Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AutoFade");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AutoFade>();
            }
            return _instance;
        }
    }

    public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
    {
        FadeInOut(fadeOutTime, fadeInTime, color);
    }

    public static void FadeInOut(float fadeOutTime, float fadeInTime, Color color)
    {
        if (Fading)
        {
            return;
        }
        Instance.StartCoroutine(Instance._Fade(fadeOutTime, fadeInTime));
    }

    private IEnumerator _Fade(float fadeOutTime, float fadeInTime)
    {
        _fading = true;
        yield return new WaitForSeconds(fadeOutTime);
        yield return new WaitForSeconds(fadeInTime);
        _fading = false;
    }
}
