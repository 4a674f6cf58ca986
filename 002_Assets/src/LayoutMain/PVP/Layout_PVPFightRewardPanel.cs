/*
 * Exposes OK, Replay and close buttons, gold and round labels, and an AudioSource.
 */
using UnityEngine;

public class Layout_PVPFightRewardPanel : Layout_Panel {
	
	public UIButton btnOK;
	
	public UIButton btnReplay;

	public UIImageButton btnClose;

	public UILabel txtGold;

	public UILabel txtRound;

	public AudioSource audio;

}
