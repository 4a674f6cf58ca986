/*
 * Exposes the task list as an AsynPhalanx with a close button, title label and scroll view.
 */
using UnityEngine;

public class Layout_TaskPanel : Layout_Panel 
{
		public AsynPhalanx phalanx;
		//关闭按钮
		public UIButton CancelBtn;
		//标签
		public UILabel titil;
		//滚动面板
		public UIScrollView scrollView;
}
