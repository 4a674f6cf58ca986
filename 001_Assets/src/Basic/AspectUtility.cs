using UnityEngine;

// The size in pixels of the area the game draws in.
public static class AspectUtility
{
    public static int screenWidth
    {
        get
        {
            return Screen.width;
        }
    }

    public static int screenHeight
    {
        get
        {
            return Screen.height;
        }
    }
}
