/*
 * Shows one hero in a PVP team list from a Player_pet_list: icon, star row, level and grade sprite
 * and text. The widgets come from a lazily cached Layout_PVPHeroItem. OnEnable records the star
 * row's starting position, and UpdatePVPHeroItem shifts the row left from that position according
 * to the star count.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;


/// <summary>
/// PVP英雄列表项
/// </summary>
public class PVPHeroItem : MonoBehaviour
{
		#region Ui层
		private Layout_PVPHeroItem _mLayout;

		private Layout_PVPHeroItem _layout {
				get {
						if (_mLayout == null) {
								_mLayout = GetComponent<Layout_PVPHeroItem>();
						}
						return _mLayout;
				}
		}
		#endregion



		#region Getter
		public UISprite pngHeroIcon {
				get {
						return _layout.pngHeroIcon;
				}
		}
		public Phalanx goStar {
				get {
						return _layout.goStar;
				}
		}
		
		public UILabel txtHeroLevel {
				get {
						return _layout.txtHeroLevel;
				}
		}
		public UISprite pngHeroGrade {
				get {
						return _layout.pngHeroGrade;
				}
		}
		public UILabel txtGradeLevel {
				get {
						return _layout.txtGradeLevel;
				}
		}		//共有2颗星的间隔
		public int starWidth{
				get{
						return _layout.starWidth;
				}
		}
		#endregion

		#region 变量
		private Vector3 _starInitPos;
		#endregion
		void OnEnable ()
		{
				// The position is captured on every enable, and UpdatePVPHeroItem offsets from
				// this stored value.
				this._starInitPos = goStar.transform.localPosition;
		}

		public void UpdatePVPHeroItem (Player_pet_list heroList)
		{
				Log.Debug ("hero list: " + heroList.cfg_pet_id);
				this.pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid (heroList.cfg_pet_id).icon;
				goStar.Reset (1, heroList.star, heroList.star);
				// The row is shifted left by half a star width for each star beyond the first. For
				// example, 3 stars with starWidth 40 moves it 40 units left of the start.
				this.goStar.transform.localPosition = new Vector3 (_starInitPos.x - (heroList.star - 1) * starWidth / 2,
		                                                   _starInitPos.y,
		                                                   _starInitPos.z);
				this.txtHeroLevel.text = heroList.hero_level.ToString ();
				// The grade color value is left-padded to two digits after "BG". For example, a
				// value whose text is "3" gives "BG03".
				this.pngHeroGrade.spriteName = "BG"+HeroManager.instance.GetHeroGradeColor(heroList.grade).ToString().PadLeft(2,'0');
			this.txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel (heroList.grade);
		}



}
