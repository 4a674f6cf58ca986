/// <summary>
/// Goods detail panel layout with a close button, one detail item and a scroll view.
/// </summary>
public class Layout_GoodsDetailsDescriptionPanel : Layout_Panel
{
	public UIButton closeBtn;

	public Layout_GoodsDetailsDescriptionItem detailItem;

	public UIScrollView scrollView;

	public Layout_GoodsDetailsDescriptionPanel()
	{
	}
}
