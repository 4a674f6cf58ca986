/*
 * Hero portrait layout: frame, level, star phalanx, photo, grade label, and a canClick flag that
 * is false by default.
 */
using UnityEngine;

public class Layout_HeroPhoto : MonoBehaviour
{	
	public UISprite			imgFrame;
	public UILabel			txtLevel;
	public Phalanx			phxStar;
	public UISprite			imgPhoto;
	public bool				canClick;
	public UILabel			txtGrade;
}
