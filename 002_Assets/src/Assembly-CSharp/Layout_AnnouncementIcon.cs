/// <summary>
/// Layout of an announcement icon, referencing a single sprite.
/// </summary>
public class Layout_AnnouncementIcon : UnityEngine.MonoBehaviour
{
	public UISprite icon;

	public Layout_AnnouncementIcon()
	{
	}
}
