/// <summary>
/// Activity level panel layout that adds no fields to the base battle level panel.
/// </summary>
public class Layout_ActivityLevelPanel : Layout_BaseBattleLevelPanel
{
	public Layout_ActivityLevelPanel()
	{
	}
}
