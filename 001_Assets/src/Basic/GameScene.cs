using UnityEngine;

// Sits on the SCENE_Game object (InitializeModule adds it) and holds the game's scene parts.
public class GameScene : MonoBehaviour
{
    private static GameScene _instance;
    public static GameScene instance
    {
        get
        {
            return _instance;
        }
    }

    public GameObject dotaScene;

    void Awake()
    {
        _instance = this;
    }
}
