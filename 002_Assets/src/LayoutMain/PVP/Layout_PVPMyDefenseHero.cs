/*
 * Holds one defense hero's icon, level and grade, with its stars kept as a plain list of objects
 * rather than a Phalanx.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_PVPMyDefenseHero : MonoBehaviour
{
	public UISprite pngHeroIcon;
	
	public List<GameObject> goStar;
	
	public UILabel txtHeroLevel;
	
	public UISprite pngHeroGrade;

	public UILabel txtGradeLevel;
}
