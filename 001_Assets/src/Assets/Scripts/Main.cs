/*
 * Keeps the first Main as a persistent singleton that adds a Scene component and sets Log.isDebug;
 * later copies destroy themselves.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    private static Main _instance;
    public static Main instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);

            gameObject.AddComponent<Scene>();
            
            Log.isDebug = Debug.isDebugBuild;
        }
        else
        {
            Destroy(this);
        }
    }
}
