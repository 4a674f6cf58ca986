/*
 * Holds enemy detail references and derives from Layout_Panel, not straight from MonoBehaviour as
 * Layout_EnemyItem does.
 */
using UnityEngine;

public class Layout_EnemyDetailedInfoItem : Layout_Panel {

	public UISprite pngEnemyIcon;

	public UISprite pngEnemyGrade;

	public UILabel txtEnemyLevel;

	public UILabel txtEnemyDes;

	public UILabel txtName;

	public UILabel txtGradeLevel;

	public GameObject goIsBoss;
}
