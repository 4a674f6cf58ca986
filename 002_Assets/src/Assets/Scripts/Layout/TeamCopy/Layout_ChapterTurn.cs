/*
 * Holds serialized star-display settings. MAX_STARS is an Inspector-set field, not a constant.
 */
using UnityEngine;

public class Layout_ChapterTurn : MonoBehaviour {

	public int MAX_STARS;
	
	public UISprite icon;
	
	public UISprite starsBg;
	
	public Phalanx stars;
	
	public float middleY;
}
