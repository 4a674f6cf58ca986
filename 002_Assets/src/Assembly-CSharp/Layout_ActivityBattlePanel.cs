/// <summary>
/// Activity battle panel layout: an async list, left and right buttons, child centering, and a
/// close button.
/// </summary>
public class Layout_ActivityBattlePanel : Layout_BaseBattleLevelPanel
{
	public AsynPhalanx phalanx;

	public UIButton btnRight;

	public UIButton btnLeft;

	public UICenterOnChild uiCenterOnChild;

	public UIButton btnWebClose;

	public Layout_ActivityBattlePanel()
	{
	}
}
