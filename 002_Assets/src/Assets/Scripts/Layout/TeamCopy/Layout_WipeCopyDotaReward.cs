/*
 * Holds the panel references for a wipe reward display: two Phalanx containers, a scroll view with
 * a UICenterOnChild, a close button and a float showInterval.
 */
using UnityEngine;

public class Layout_WipeCopyDotaReward : Layout_Panel {
	
	public UISprite otherBackgroundSprite;
	
	public Phalanx phalanxWipe;
	
	public Phalanx phalanxItem;
	
	public Transform otherContainer;
	
	public UISprite imgWipeComplete;
	
	public UIButton btnClose;
	
	public UIScrollView uiScrollView;
	
	public UICenterOnChild uiCenterOnChild;

    public float showInterval;
	

}
