/// <summary>
/// Announcement detail view layout with a back button and an action button.
/// </summary>
public class Layout_AnnouncementDescView : Layout_Panel
{
	public UIButton back;

	public UIButton goAction;

	public Layout_AnnouncementDescView()
	{
	}
}
