/*
 * A popup panel showing one enemy hero's details. It is filled by UpdateEnemyDetailedInfoItem from
 * HeroDynamicData and closes when the mask is clicked.
 */
using UnityEngine;
public class EnemyDetailedInfoItem : Panel
{
	private Layout_EnemyDetailedInfoItem _mLayout;
	
	private Layout_EnemyDetailedInfoItem _layout{
		get{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_EnemyDetailedInfoItem>();
			}
			return _mLayout;
		}
	}
	
	public UISprite pngEnemyIcon 			{get{return _layout.pngEnemyIcon;}}
	public UISprite pngEnemyGrade 			{get{return _layout.pngEnemyGrade;}}
	public UILabel txtEnemyLevel 			{get{return _layout.txtEnemyLevel;}}
	public UILabel txtEnemyDes 				{get{return _layout.txtEnemyDes;}}
	public UILabel txtName					{get{return _layout.txtName;}}
	public UILabel txtGradeLevel			{get{return _layout.txtGradeLevel;}}
	public GameObject goIsBoss				{get{return _layout.goIsBoss;}}


	protected override void _Init()
	{
		// _Dispose removes this handler only when Mask is non-null.
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}
	
	protected override void _Dispose()
	{
		if(Mask!=null)
			Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
	}
	
	void _OnMaskClick(GameObject go){
		ToClosePanel();
	}
	
	public void UpdateEnemyDetailedInfoItem(HeroDynamicData _heroData)
	{
		// Icon, description and name all come from the hero template looked up by tplID.
		pngEnemyIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(_heroData.tplID).icon.ToString();
		// The frame name is "BG" plus the grade colour padded to two digits: colour 3 becomes
		// "BG03".
		pngEnemyGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(_heroData.grade).ToString().PadLeft(2, '0');
		
		txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(_heroData.grade);
		txtEnemyLevel.text = "LV." + _heroData.level.ToString();
		// Turns literal backslash-r-backslash-n sequences in the configured text into real line
		// breaks.
		txtEnemyDes.text = HeroManager.instance.GetAllHeroByPetid(_heroData.tplID).desc.Replace(@"\r\n", "\r\n");
		txtName.text = HeroManager.instance.GetAllHeroByPetid(_heroData.tplID).name;
		goIsBoss.SetActive(_heroData.isBoss);
	}
	
}
