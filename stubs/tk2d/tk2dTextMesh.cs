// Stand-in for 2D Toolkit (tk2d, a sprite library which can't be had here): the text mesh keeps the anchor set on it.
public class tk2dTextMesh : UnityEngine.MonoBehaviour
{
    public UnityEngine.TextAnchor anchor;
}
