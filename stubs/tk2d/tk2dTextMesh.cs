// Stand-in for 2D Toolkit (tk2d, a sprite library which can't be had here): the text mesh keeps the text and anchor set on it.
public class tk2dTextMesh : UnityEngine.MonoBehaviour
{
    public UnityEngine.TextAnchor anchor;

    public string text;

    // Unity's tk2d rebuilds the mesh here; nothing is drawn in this stand-in.
    public void Commit()
    {
    }
}
