// Stand-in for 2D Toolkit (tk2d, a sprite library which can't be had here): the sprite component as a reference on a prefab.
public class tk2dSprite : UnityEngine.MonoBehaviour
{
}
