/*
 * Per-hero reward layout with portrait, level, experience bar and labels, grade display, and an
 * integer MAX_LEVEL set in the inspector.
 */
using UnityEngine;

public class Layout_HeroReward : MonoBehaviour
{
	public int		MAX_LEVEL;

	public UISprite	imgPhoto;
    public UILabel	txtLv;
	public UISlider	barExp;
	public UILabel	txtExp;
	public UILabel	txtLvup;
    public UISprite imgGrade;
    public UILabel labelExpFull;
    public UILabel txtGradeLevel;
}
