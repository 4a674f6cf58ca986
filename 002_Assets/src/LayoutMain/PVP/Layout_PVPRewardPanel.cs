/*
 * Exposes a close button and one Layout_PVPRewardItem that holds the reward lists.
 */
using UnityEngine;

public class Layout_PVPRewardPanel : Layout_Panel {

	public UIButton btnClose;

	public Layout_PVPRewardItem item;

}
