/// <summary>
/// Announcement panel layout with a page Phalanx and a close button.
/// </summary>
public class Layout_AnnouncementPanel : Layout_Panel
{
	public Phalanx page;

	public UIButton close;

	public Layout_AnnouncementPanel()
	{
	}
}
