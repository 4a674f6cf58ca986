/*
 * Shows one defending hero in a PVP view. The layout component is looked up once and cached, and
 * it supplies the icon, the star objects, the level label and the grade widgets. Awake hides every
 * star, and UpdatePVPMyDefenseHero then fills the widgets from a HeroData, lighting as many stars
 * as the hero's star count.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using Module;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Data;

public class PVPMyDefenseHero : MonoBehaviour
{
    #region private reference

    private Layout_PVPMyDefenseHero _mLayout;

    private Layout_PVPMyDefenseHero _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PVPMyDefenseHero>();
            }
            return _mLayout;
        }
    }

    public UISprite pngHeroIcon { get { return _layout.pngHeroIcon; } }

    public List<GameObject> goStar { get { return _layout.goStar; } }

    public UILabel txtHeroLevel { get { return _layout.txtHeroLevel; } }

    public UISprite pngHeroGrade { get { return _layout.pngHeroGrade; } }
    public UILabel txtGradeLevel { get { return _layout.txtGradeLevel; } }

    #endregion

    private void Awake()
    {
        for (int i = 0; i < goStar.Count; i++)
        {
            goStar[i].SetActive(false);
        }
    }

    public void UpdatePVPMyDefenseHero(HeroData heroList)
    {
        // A null hero is logged and ignored, so the widgets keep whatever they showed before.
        if (heroList == null) { Log.Debug("heroList == null"); return; }
        pngHeroIcon.spriteName = heroList.icon;
        // This relies on Awake having hidden all stars and only switches stars on, from goStar[0]
        // to goStar[star-1]; for example, star 3 lights the first three.
        for (int i = 0; i < heroList.dynamicData.star; i++)
        {
            goStar[i].SetActive(true);
        }
        txtHeroLevel.text = heroList.dynamicData.level.ToString();
        // The grade colour number is left-padded to two digits, so colour 3 gives the sprite name
        // "BG03".
        pngHeroGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(heroList.dynamicData.grade).ToString().PadLeft(2, '0');
        txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(heroList.dynamicData.grade);
    }
}
