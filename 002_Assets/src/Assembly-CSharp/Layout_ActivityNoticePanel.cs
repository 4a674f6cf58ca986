/// <summary>
/// Activity notice panel layout with description, opening-day and level-name labels and a Phalanx.
/// </summary>
public class Layout_ActivityNoticePanel : Layout_Panel
{
	public UILabel txtDes;

	public UILabel txtOpenDay;

	public UILabel txtLevelName;

	public Phalanx phalanx;

	public Layout_ActivityNoticePanel()
	{
	}
}
