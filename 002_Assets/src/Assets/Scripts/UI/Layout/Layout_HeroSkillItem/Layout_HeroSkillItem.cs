/*
 * Battle hero slot layout: health, mid-health and energy sliders, hero image and button, grade
 * sprite and label, star phalanx, skills text, and several effect objects.
 */
using UnityEngine;

public class Layout_HeroSkillItem : MonoBehaviour
{
	public Phalanx	phalanx;
	
		
	public UISlider barHealth;
	public UISlider barEnergy;
    public UISlider barHealthMid;
	public UISprite	imgHero;
	public UIButton	mBtn;
    public UISprite imgGrade;
    public UILabel  txtGradeLevel;
    public Phalanx  phxStar;
    public UILabel skillsText;
	/// <summary>
	/// Float with no initializer, so 0 until set in the inspector; it goes with barHealthMid, the
	/// mid-health slider.
	/// </summary>
	public float midHpSpeed;

    public GameObject goEnergy;
    public GameObject goBaoQi;
    public GameObject goBlood;
    public GameObject heroItem;
}
