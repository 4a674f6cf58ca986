/// <summary>
/// Layout of an activity battle list item, holding its single button.
/// </summary>
public class Layout_ActivityBattleItem : UnityEngine.MonoBehaviour
{
	public UIButton btnItem;

	public Layout_ActivityBattleItem()
	{
	}
}
