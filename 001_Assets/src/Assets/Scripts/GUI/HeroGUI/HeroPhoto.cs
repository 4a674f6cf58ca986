/*
 * Fills a hero head widget from a HeroData, a HeroDynamicData or plain values. Every overload ends
 * in the four-value UpdateContent, which sets the portrait and the frame and, when the prefab has
 * them, the level label, the grade label and the star row. The layout component is looked up once
 * on first use and cached, and all the public widget properties go through it.
 */
using UnityEngine;

// A hero's head: portrait, frame in the colour of his grade, level, grade and stars.
public class HeroPhoto : MonoBehaviour
{
    private Layout_HeroPhoto _mLayout;
    private Layout_HeroPhoto _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = Pool.GetComponent<Layout_HeroPhoto>(gameObject);
            }
            return _mLayout;
        }
    }

    public UISprite imgFrame { get { return _layout.imgFrame; } }
    public UISprite imgPhoto { get { return _layout.imgPhoto; } }
    public UILabel txtGrade { get { return _layout.txtGrade; } }
    public Phalanx phxStar { get { return _layout.phxStar; } }

    public void UpdateContent(HeroData hero)
    {
        if (hero == null)
        {
            return;
        }
        // A hero without dynamic data is drawn from its icon alone, through the unowned overload:
        // level 0, no stars, grade 1.
        if (hero.dynamicData == null)
        {
            UpdateContent(hero.icon);
            return;
        }
        UpdateContent(hero.dynamicData.level, hero.dynamicData.star, hero.dynamicData.grade, hero.icon);
    }

    public void UpdateContent(HeroDynamicData hero)
    {
        HeroTplItem tpl = HeroManager.instance.GetHeroTplItem(hero.tplID);
        // With no template for the hero's tplID, the portrait sprite name is set to an empty
        // string.
        UpdateContent(hero.level, hero.star, hero.grade, tpl != null ? tpl.icon.ToString() : string.Empty);
    }

    // Only the portrait (a hero nobody owns).
    public void UpdateContent(string icon)
    {
        // Level 0 hides the level label further down, and grade 1 picks the frame colour for the
        // lowest grade passed here.
        UpdateContent(0, 0, 1, icon);
    }

    public void UpdateContent(int star, int grade, string icon)
    {
        UpdateContent(0, star, grade, icon);
    }

    public void UpdateContent(int level, int star, int grade, string icon)
    {
        imgPhoto.spriteName = icon;
        // The grade colour number is padded to two digits. A colour of 3 gives the sprite "BG03",
        // and 12 gives "BG12".
        imgFrame.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(grade).ToString().PadLeft(2, '0');
        if (_layout.txtLevel != null)
        {
            // The level label is optional in the layout. It is shown only for a level above zero
            // but gets its text either way, so 0 leaves a hidden "0".
            _layout.txtLevel.gameObject.SetActive(level > 0);
            _layout.txtLevel.text = level.ToString();
        }
        if (txtGrade != null)
        {
            txtGrade.text = HeroManager.instance.GetHeroGradeLevel(grade);
        }
        if (phxStar != null)
        {
            // The star count is passed as both the size and the count of the star phalanx.
            phxStar.Reset(1, star, star);
        }
    }
}
