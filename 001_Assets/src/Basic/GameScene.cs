using UnityEngine;

// Sits on the SCENE_Game object and holds the game's scene parts.
public class GameScene : MonoBehaviour
{
    private static GameScene _instance;
    public static GameScene instance
    {
        get
        {
            // the Game scene's root, loaded with the first module that needs it
            if (_instance == null)
            {
                Object.Instantiate(Resources.Load<GameObject>("SCENE_Game")).name = "SCENE_Game";
            }
            return _instance;
        }
    }

    public GameObject dotaScene;

    void Awake()
    {
        _instance = this;
    }
}
