/*
 * One enemy portrait tile. SetEnemyItem stores the hero data and lays out its stars, grade frame,
 * icon and boss mark. Clicking the tile fills the GUI_EnemyDetailedInfoPanel popup with the same
 * data.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyItem : MonoBehaviour
{
	private const int SPACE = 18;
	
	private Layout_EnemyItem _mLayout;

	private GameObject _goEnemyDetailedInfoItem;
	private HeroDynamicData _heroData;

	private bool _isScaled = false;

	private Layout_EnemyItem _layout{
		get{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_EnemyItem>();
			}
			return _mLayout;
		}
	}
	public List<GameObject> goStartList 	{get{return _layout.goStartList;}}
	public UISprite pngGrade 				{get{return _layout.pngGrade;}}
	public UISprite pngIcon					{get{return _layout.pngIcon;}}
	public GameObject goIsBoss				{get{return _layout.goIsBoss;}}
	public UILabel txtGradeLevel			{get{return _layout.txtGradeLevel;}}

	/// <summary>
	/// The click handler is added in OnEnable and removed in OnDisable and OnDestroy, so it is
	/// attached only while the tile is active.
	/// </summary>
	void OnEnable()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnEnemyItemClick;
	}

	void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnEnemyItemClick;
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnEnemyItemClick;
	}

	void _OnEnemyItemClick(GameObject go)
	{
		// Passes the stored _heroData, which SetEnemyItem must have set first.
		Pool.GetUI ("GUI_EnemyDetailedInfoPanel").GetComponent<EnemyDetailedInfoItem> ().UpdateEnemyDetailedInfoItem (_heroData);
	}


	public void SetEnemyItem(HeroDynamicData enemy,float scale = 0)
	{
		_heroData = enemy;
		Vector3 star;
		// The width of the first star sprite is used as the spacing between stars.
		int widthOfStart = goStartList [0].GetComponent<UISprite> ().width;
		// Only the first enemy.star entries are activated and positioned; later stars are not
		// touched.
		for (int i = 0; i < enemy.star; i++)
		{		
			goStartList [i].transform.localPosition = Vector3.zero;
			goStartList [i].SetActive (true);
			star = goStartList [i].transform.localPosition;
			if(enemy.isBoss)
			{
				// Each star is first reset to zero, so the row is centred on x 0. For example, 3
				// stars of width 20 sit at -20, 0 and 20. Boss stars sit at y -10; the others sit
				// at y 0.
				goStartList[i].transform.localPosition = new Vector3 (-0.5f * widthOfStart * (enemy.star - 1 )+ widthOfStart * (i ),
			                                                      star.y - 10, 0); 
			}
			else
			{
				goStartList[i].transform.localPosition = new Vector3 (-0.5f * widthOfStart * (enemy.star - 1 )+ widthOfStart * (i ),
				                                                      star.y, 0); 
			}
		}
		
		pngGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(enemy.grade).ToString().PadLeft(2, '0');
		
		txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(enemy.grade);
		pngIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(enemy.tplID).icon.ToString();
		goIsBoss.SetActive(enemy.isBoss);
	}
}
