/*
 * Draws one hero slot from an EnemyHeroList entry. Icon, level and grade text come through
 * HeroManager, and the first heroStar star objects are shown and centred. The grade colour, padded
 * to two digits, picks the background sprite, so colour 3 gives BG03. heroCurrentHp chooses
 * between a dead look and a filled blood bar.
 */
using UnityEngine;

public class ExpeditionHeroItem : MonoBehaviour 
{
    /// <summary>
    /// Pixel gap between star centres; half of it, 8, is the per-star shift used to centre the row.
    /// </summary>
    private const int SPACE = 16;
    private Layout_ExpeditionHeroItem _mLayout;
	
	private Layout_ExpeditionHeroItem _layout
	{
		get
		{
			if ( _mLayout == null )
			{
				_mLayout = GetComponent< Layout_ExpeditionHeroItem >();
			}
			return _mLayout;
		}
	}
    /// <summary>
    /// 英雄头像贴图
    /// </summary>
    public UISprite pngHeroIcon
    {
        get
        {
            return _layout.pngHeroIcon;
        }
	}
    /// <summary>
    /// 英雄星级
    /// </summary>
    public System.Collections.Generic.List<GameObject> goStar
    {
        get
        {
            return _layout.goStar;
        }
	}
    /// <summary>
    /// 英雄等级
    /// </summary>
    public UILabel txtHeroLevel
    {
        get
        {
            return _layout.txtHeroLevel;
        }
	}
    /// <summary>
    /// 英雄评级背景颜色
    /// </summary>
    public UISprite pngHeroGrade
    {
        get
        {
            return _layout.pngHeroGrade;
        }
	}
    /// <summary>
    /// 英雄血量
    /// </summary>
    public UISprite pngBlood
    {
        get
        {
            return _layout.pngBlood;
        }
	}
    /// <summary>
    /// 英雄处于死亡状态后显示的对象
    /// </summary>
    public GameObject goIsDead
    {
        get
        {
            return _layout.goIsDead;
        }
    }
	public GameObject goBloodParent
	{
		get
		{
			return _layout.goBloodParent;
		}
	}
	/// <summary>
	/// 英雄阶级
	/// </summary>
	public UILabel txtGradeLevel
	{
		get
		{
			return _layout.txtGradeLevel;
		}
	}
	/// <summary>
	/// 刷新列表中英雄item的数据
	/// </summary>
	/// <param name="heroList"></param>
	public void UpdateExpeditionHeroItem( NetProtocol.EnemyHeroList heroList , bool isShowBlood = false)
	{
        // A null entry leaves the slot untouched.
        if(heroList != null)
		{
		   //重置英雄星级
           goStar.ForEach(delegate(GameObject item)
		   {
		      item.SetActive(false);
		   });
		   //设置英雄头像
           pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(heroList.heroTplId).icon;
           //设置英雄星级
           for (int i = 0; i < heroList.heroStar; i++)
           {
               // Stars were all hidden just above, so only the first heroStar are shown; heroStar
               // must not exceed goStar.Count.
               goStar[i].SetActive(true);
               // x = -8*(n-1) + 16*i centres n stars on 0: for 3 stars the x values are -16, 0 and
               // 16.
               goStar[i].transform.localPosition = new Vector3(-8 * (heroList.heroStar - 1) + SPACE * i, 0, 0);
           }
           //设置英雄等级
           txtHeroLevel.text = heroList.heroLevel.ToString();
           //英雄阶级
           txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(heroList.heroGrade);
           //英雄颜色等级
			pngHeroGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(heroList.heroGrade).ToString().PadLeft(2, '0');
			// Zero HP greys the icon and swaps the blood bar for the dead marker.
			if (heroList.heroCurrentHp == 0)
			{
				goIsDead.SetActive(true);
                goBloodParent.SetActive(false);
		        pngHeroIcon.color = Color.gray;
			}
			else
			{
				goBloodParent.SetActive(true);
			    goIsDead.SetActive(false);
			    pngHeroIcon.color = Color.white;
				// An HP of -1 draws a full bar; any other live value is drawn as the ratio, for
				// example 300 of 1200 gives 0.25.
				if (heroList.heroCurrentHp == -1)
					pngBlood.fillAmount = 1;
				else
                    pngBlood.fillAmount = (float)heroList.heroCurrentHp / (float)heroList.heroMaxHp;
			}//英雄血量
		}
	}
}
