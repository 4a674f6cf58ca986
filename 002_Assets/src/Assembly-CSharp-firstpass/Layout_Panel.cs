/// <summary>
/// Base panel layout that holds popup, mask, fixed-mask, pooling and scene-hiding flags for its
/// subclasses.
/// </summary>
public class Layout_Panel : UnityEngine.MonoBehaviour
{
	public bool isPopup;

	public bool hasMask;

	public bool isMaskFixed;

	public bool canPool;

	public bool shouldHideScene;

	public Layout_Panel()
	{
	}
}
