/*
 * Holds the references for one wipe entry: a title, txtExp and txtCoin labels, an item Phalanx and
 * a notice object.
 */
using UnityEngine;

public class Layout_WipeItem : MonoBehaviour {
	
	public UILabel txtTitle;
	
	public Phalanx phalanxItem;
	
	public UISprite backgroundSprite;
	
	public UILabel txtExp;

	public UILabel	txtCoin;
	
	public GameObject goNoRewardNotice;
}
