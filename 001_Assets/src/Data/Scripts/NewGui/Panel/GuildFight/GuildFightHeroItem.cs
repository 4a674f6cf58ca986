/*
 * Draws one hero cell: icon, star row, level, grade frame and hp fill. It takes either a
 * PlayerHero or a GuildMercenary. Awake records where the star row starts, and each update shifts
 * the row left from there by the star count so it stays centered.
 */
using Game;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using MiniJSON;

public class GuildFightHeroItem : MonoBehaviour
{
    private Layout_GuildFightHeroItem _mLayout;
    private Vector3 _starInitPos;

    private Layout_GuildFightHeroItem _layout
    {
        get
        {
            if (_mLayout == null) { _mLayout = GetComponent<Layout_GuildFightHeroItem>(); }
            return _mLayout;
        }
    }

    public UISprite pngHeroIcon
    {
        get { return _layout.pngHeroIcon; }
    }

    public Phalanx goStar
    {
        get { return _layout.goStar; }
    }

    public UILabel txtHeroLevel
    {
        get { return _layout.txtHeroLevel; }
    }

    public UISprite pngHeroGrade
    {
        get { return _layout.pngHeroGrade; }
    }

    public UISprite hpSlider
    {
        get { return _layout.hpSlider; }
    }

    public UILabel txtGradeLevel
    {
        get { return _layout.txtGradeLevel; }
    }

    public int starWidth
    {
        get { return _layout.starWidth; }
    }

    public UnityEngine.GameObject content
    { get { return _layout.content; } }

    public void Awake()
    {
        // Stores the star row position set in the editor, so each update shifts from the same
        // origin and not from the last shift.
        _starInitPos = goStar.transform.localPosition;
    }

    public void UpdateContent(PlayerHero hero)
    {
        pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(hero.cfg_id).icon;
        goStar.Reset(1, (int)hero.star, (int)hero.star);
        // Shifts the row left by half the extra width, e.g. 3 stars at width 20 move it 20 units
        // left of its origin.
        goStar.transform.localPosition = new Vector3(_starInitPos.x - (hero.star - 1) * starWidth / 2, _starInitPos.y, _starInitPos.z);

        txtHeroLevel.text = hero.level.ToString();

        // The grade color is padded to two digits, e.g. 5 becomes sprite "BG05".
        pngHeroGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(hero.color).ToString().PadLeft(2, '0');
        txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(hero.color);

        _SetHp(hero.hp, hero.hp_limit);
    }

    /// <summary>
    /// Unlike the PlayerHero overload, this one leaves the hp fill as it was.
    /// </summary>
    public void UpdateContent(GuildMercenary hero)
    {
        pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(hero.petId).icon;
        goStar.Reset(1, (int)hero.star, (int)hero.star);
        goStar.transform.localPosition = new Vector3(_starInitPos.x - (hero.star - 1) * starWidth / 2, _starInitPos.y, _starInitPos.z);

        txtHeroLevel.text = hero.level.ToString();

        pngHeroGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(hero.grade).ToString().PadLeft(2, '0');
        txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(hero.grade);
    }

    private void _SetHp(float nowHp, float maxHp)
    {
        float sliderValue;
        // An hp of -1 shows a full bar; otherwise the fill is hp over max, e.g. 300 / 600 = 0.5.
        if (nowHp == -1) { sliderValue = 1; } else { sliderValue = nowHp / maxHp; }
        hpSlider.fillAmount = sliderValue;
    }
}
