// Stand-in for Spine (spine-unity, the skeleton animation runtime, which can't be had here): the skeleton asset as an opaque reference.
public class SkeletonDataAsset : UnityEngine.ScriptableObject
{
}
