/*
 * Holds the references for one enemy entry, including a list of GameObjects and grade and icon
 * sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_EnemyItem : MonoBehaviour {

	public List<GameObject> goStartList;

	public UISprite pngGrade;

	public UISprite pngIcon;
	
	public GameObject goIsBoss;

	public UILabel txtGradeLevel;

}
