/*
 * Shows the result of a hero grade advance: a photo of the hero one grade lower, a photo at the
 * new grade, previous health and power recomputed from the new data, and current health and power
 * read directly. UpdateAdvanceSuccessPanel must receive the hero data after the advance, because
 * every "before" value is derived from it. When the new grade is 2, 4 or 7, the background grows
 * and a card shows the matching skill. Closing refreshes the hero detail panel, may show a refund
 * hint, and returns the panel to the pool.
 */
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 英雄升阶成功界面
/// </summary>
public class AdvanceSuccessPanel : Panel
{
    /// <summary>
    /// Grade values that reveal a new skill; the switch below maps them to skills at index 1, 2 and
    /// 3.
    /// </summary>
    const int GET_NEW_SKILL_GREEN = 2;
    const int GET_NEW_SKILL_BLUE = 4;
    const int GET_NEW_SKILL_PURPLE = 7;
    /// <summary>
    /// These are public, so values set on the component in the Unity Inspector replace the
    /// defaults.
    /// </summary>
    public int HAS_NEW_SKILL_PANEL_HEIGHT = 430;
    public int HAS_NEW_SKILL_PANEL_Width = 438;
    public int DEFALT_PANEL_WIDTH = 438;
    public int DEFALT_PANEL_HEIGHT = 320;

    private Layout_AdvanceSuccessPanel _mLayout;
    private bool _hasNewSkill;
    private HeroData newHeroData;

    /// <summary>
    /// Fetches the Layout component on the same GameObject on first use and caches it; every widget
    /// property below reads through it.
    /// </summary>
    private Layout_AdvanceSuccessPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AdvanceSuccessPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel txtPreHealth { get { return _layout.txtPreHealth; } }
    public UILabel txtPrePower { get { return _layout.txtPrePower; } }
    public UILabel txtCurrentHealth { get { return _layout.txtCurrentHealth; } }
    public UILabel txtCurrentPower { get { return _layout.txtCurrentPower; } }
    public UISprite imgBg { get { return _layout.imgBg; } }
    public UISprite imgBgFrame { get { return _layout.imgBgFrame; } }

    private HeroPhoto _preHeroInfo;
    /// <summary>
    /// Photo of the hero before the advance; obtained once through Pool.GetComponent on the
    /// layout's object and then cached.
    /// </summary>
    public HeroPhoto perHeroInfo
    {
        get
        {
            if (_preHeroInfo == null)
            {
                _preHeroInfo = Pool.GetComponent<HeroPhoto>(_layout.perHeroInfo);
            }
            return _preHeroInfo;
        }
    }

    private HeroPhoto _currentHeroInfo;
    public HeroPhoto currentHeroInfo
    {
        get
        {
            if (_currentHeroInfo == null)
            {
                _currentHeroInfo = Pool.GetComponent<HeroPhoto>(_layout.currentHeroInfo);
            }
            return _currentHeroInfo;
        }
    }
    public GameObject goNewKill { get { return _layout.goNewKill; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public UISprite Icon { get { return _layout.Icon; } }
    public UILabel txtName { get { return _layout.txtName; } }
    public UILabel txtDes { get { return _layout.txtDes; } }
    public Vector3 hasNewSkillClosePos { get { return _layout.hasNewSkillClosePos; } }
    public Vector3 defaltClosePos { get { return _layout.defaltClosePos; } }

    /// <summary>
    /// Looked up from the PureMVC facade on every access rather than cached.
    /// </summary>
    public HeroProxy proxy { get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }

    protected override void _Init()
    {
        // _Dispose removes this same handler, so the two calls must stay paired.
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseClick;
    }

    /// <summary>
    /// Lets code close the panel without a click; the handler never reads its argument, so passing
    /// gameObject is enough.
    /// </summary>
    public void OnCloseClick()
    {
        _OnCloseClick(gameObject);
    }

    private void _OnCloseClick(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ALLHERO_DETAIL_PANEL",HeroMediator.currentHeroTplID);
        // 英雄的碎片回退成功提示
        if (proxy.advance_Good_Info.good_info.Length > 0)
        {
			Hint.Show(OTManager.Get("Hero_return_enchanting_good"));
        }
        // Recycling comes last, after the notification and the hint have used the proxy.
        Pool.Recycle(gameObject);
    }

    public void UpdateAdvanceSuccessPanel(HeroData heroData)
    {
        newHeroData = heroData;
        // Only exact matches count. For example, grade 3 gives false, which keeps the 438x320
        // layout and hides the skill card.
        _hasNewSkill = (newHeroData.dynamicData.grade == GET_NEW_SKILL_GREEN ||
            newHeroData.dynamicData.grade == GET_NEW_SKILL_BLUE ||
            newHeroData.dynamicData.grade == GET_NEW_SKILL_PURPLE);
        imgBg.height = _hasNewSkill ? HAS_NEW_SKILL_PANEL_HEIGHT : DEFALT_PANEL_HEIGHT;
        imgBg.width = _hasNewSkill ? HAS_NEW_SKILL_PANEL_Width : DEFALT_PANEL_WIDTH;
        // With the defaults, the frame is 5 units taller than the background: 435 with a new
        // skill, otherwise 325.
        imgBgFrame.height = _hasNewSkill ? HAS_NEW_SKILL_PANEL_HEIGHT + 5 : DEFALT_PANEL_HEIGHT + 5;
        imgBgFrame.width = _hasNewSkill ? HAS_NEW_SKILL_PANEL_Width : DEFALT_PANEL_WIDTH;

        goNewKill.SetActive(_hasNewSkill);
        // There is no default branch, so other grades leave the hidden skill card's widgets as
        // they were. A grade 7 hero needs at least four entries in skills.
        switch (newHeroData.dynamicData.grade)
        {
            case GET_NEW_SKILL_GREEN:
                UpdateSkillData(newHeroData.skills[1]);
                break;
            case GET_NEW_SKILL_BLUE:
                UpdateSkillData(newHeroData.skills[2]);
                break;
            case GET_NEW_SKILL_PURPLE:
                UpdateSkillData(newHeroData.skills[3]);
                break;
        }

        // The previous photo uses grade - 1 at the same level. Both photos pass 0 as the star
        // argument.
        perHeroInfo.UpdateContent(newHeroData.dynamicData.level, 0, newHeroData.dynamicData.grade - 1, newHeroData.icon);
        currentHeroInfo.UpdateContent(newHeroData.dynamicData.level, 0, newHeroData.dynamicData.grade, newHeroData.icon);

        txtPreHealth.text = _GetHeroPreHealth(newHeroData).ToString();
        txtPrePower.text = _GetHeroPrePower(newHeroData).ToString();
        txtCurrentHealth.text = newHeroData.maxHealth.ToString();
        txtCurrentPower.text = newHeroData.power.ToString();
    }
    /// <summary>
    /// Strength one grade lower is base strength at gradeIndex - 1, plus this star's growth times
    /// levelIndex divided by 10 with integer division. For example, base 100, growth 25 and
    /// levelIndex 9 give 100 + 225/10 = 122. gradeIndex must be at least 1.
    /// </summary>
    int _GetHeroPreStrength(HeroData heroData) { return heroData.baseStrength[heroData.dynamicData.gradeIndex - 1] + heroData.strengthGrowup[heroData.dynamicData.starIndex] * heroData.dynamicData.levelIndex / 10; }
    int _GetHeroPreHealth(HeroData heroData) {
        // Each strength point adds 18 health. With strength 122 and base health 500, the result is
        // 500 + 2196 = 2696.
        return heroData.baseMaxHealth[heroData.dynamicData.gradeIndex - 1] + _GetHeroPreStrength(heroData) * 18;
    }
    private int _GetHeroPrePower(HeroData heroData)
    {
        int skillPower = 0;
        // For grades 2, 4 and 7, the sum leaves out the skill level whose index matches the skill
        // card shown for that grade. Any other grade sums all four levels and adds 80 or 160
        // bonuses when slot 2 or 3 is nonzero.
        switch (heroData.dynamicData.grade)
        {
            case 2:
                skillPower = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[2] + heroData.dynamicData.skillLvs[3]) * 4;
                break;
            case 4:
                skillPower = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[1] + heroData.dynamicData.skillLvs[3]) * 4;
                break;
            case 7:
                skillPower = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[1] + heroData.dynamicData.skillLvs[2]) * 4 + (heroData.dynamicData.skillLvs[2] > 0 ? 80 : 0);
                break;
            default:
                skillPower = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[1] + heroData.dynamicData.skillLvs[2]
                            + heroData.dynamicData.skillLvs[3]) * 4 + (heroData.dynamicData.skillLvs[2] > 0 ? 80 : 0)
                            + (heroData.dynamicData.skillLvs[3] > 0 ? 160 : 0);
                break;
        }
        // Worked example: level 10 at star 1 gives (int)(6.5*10*1.0) = 65, grade 4 adds 300, and
        // an equipment grade sum of 12 adds 240.
        return skillPower + (int)(6.5 * heroData.dynamicData.level * ((heroData.dynamicData.star + 1) * 0.5)) + (heroData.dynamicData.grade - 1) * 100
            + _EquipGradeSum(heroData.dynamicData.equipGrades) * 20;
    }

    /// <summary>
    /// Adds only the low 8 bits of each grade because of the byte cast, so 300 adds 44. An empty
    /// array gives 0.
    /// </summary>
    private int _EquipGradeSum(int[] equips)
    {
        int sum = 0;
        foreach (int equipGrade in equips)
        {
            byte g = (byte)equipGrade;
            sum += g;
        }
        return sum;
    }

    /// <summary>
    /// Fills the new-skill card with the skill's icon sprite, name and description.
    /// </summary>
    void UpdateSkillData(SkillData skillData)
    {
        Icon.spriteName = skillData.icon;
        txtName.text = skillData.name;
        txtDes.text = skillData.desc;
    }
}
