/// <summary>
/// Layout of an alert panel: a message label, cancel and OK buttons, and a flag for touching the
/// mask.
/// </summary>
public class Layout_Alert : Layout_Panel
{
	public UILabel label;

	public UIButton btnCancel;

	public UIButton btnOK;

	public bool isMaskEnableTouch;

	public Layout_Alert()
	{
	}
}
