/*
 * Holds one hero's icon, star Phalanx, level label and grade display.
 */
using UnityEngine;

public class Layout_PVPHeroItem : MonoBehaviour
{
	public UISprite pngHeroIcon;
	
	public Phalanx goStar;
	
	public UILabel txtHeroLevel;
	
	public UISprite pngHeroGrade;
	
	public UILabel txtGradeLevel;
	
	/// <summary>
	/// The default of 20 applies only when the component is first added; the serialized Inspector
	/// value overrides it afterwards.
	/// </summary>
	public int starWidth = 20;

}
