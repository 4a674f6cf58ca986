using UnityEngine;

/// <summary>
/// Two UICenterOnChild references are kept, one for the image list and one for the point list.
/// </summary>
public class Layout_NoticesPanel : Layout_Panel {
	//活动列表
	public Phalanx phalanx;
	//关闭按钮
	public UIButton CancelBtn;
	//滑动面板
	public UIScrollView scrollView;
	//选中点的列表
	public Phalanx points;
	//图片活动滚动条
	public UICenterOnChild imgCenterOnChild;
	//选中点滚动条
	public UICenterOnChild pointCenterOnChild;

}
