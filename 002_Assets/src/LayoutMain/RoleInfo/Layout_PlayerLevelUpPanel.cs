/*
 * Exposes label arrays for player level, current Ps, max Ps and hero limit, plus a close button.
 */
using UnityEngine;

public class Layout_PlayerLevelUpPanel : Layout_Panel {
	
	public UILabel[] txtPlayerLevel;
	
	public UILabel[] txtCurrentPs;
	
	public UILabel[] txtCurrentMaxPs;
	
	public UILabel[] txtHeroLimit;

	public UIButton btnClose;

}
