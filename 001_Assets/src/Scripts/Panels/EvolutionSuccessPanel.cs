/*
 * Shows the result of a hero star evolution: two photos one star apart, strength, intelligence and
 * agility growth before and after, and the attribute gain each growth change gives at the current
 * level. UpdateEvolutionSuccessPanel expects data already at the new star and reads the previous
 * values at starIndex - 1. The close button calls ToClosePanel and stops any sound on speaker1.
 */
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 英雄进化成功界面
/// </summary>
public class EvolutionSuccessPanel : Panel
{
    /// <summary>
    /// Filled lazily from the Layout component on the same GameObject by the property below.
    /// </summary>
    private Layout_EvolutionSuccessPanel _mLayout;

    private Layout_EvolutionSuccessPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EvolutionSuccessPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel txtPreStrengthGrow { get { return _layout.txtPreStrengthGrow; } }
    public UILabel txtPreIntelligenceGrow  { get { return _layout.txtPreIntelligenceGrow; } }
    public UILabel txtPreAgilityGrow { get { return _layout.txtPreAgilityGrow; } }
    public UILabel txtCurrentStrengthGrow { get { return _layout.txtCurrentStrengthGrow; } }
    public UILabel txtCurrentIntelligenceGrow { get { return _layout.txtCurrentIntelligenceGrow; } }
    public UILabel txtCurrentAgilityGrow { get { return _layout.txtCurrentAgilityGrow; } }
    public UILabel txtStrengthChange { get { return _layout.txtStrengthChange; } }
    public UILabel txtIntelligenceChange { get { return _layout.txtIntelligenceChange; } }
    public UILabel txtAgilityChange { get { return _layout.txtAgilityChange; } }
    public UIButton btnClose { get { return _layout.btnClose; } }

    private HeroPhoto _preHeroInfo;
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

    protected override void _Init()
    {
        // Despite its name, _OnMaskClick is bound to the close button; _Dispose removes the same
        // handler.
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
        Log.Debug("_Init");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(GameObject go)
    {
        ToClosePanel();
        // Audio still playing on speaker1 is cut off when the panel closes.
        if (Audio.Instance.speaker1.isPlaying) Audio.Instance.speaker1.Stop();
    }

    /// <summary>
    /// starIndex must be at least 1, and each growth table must reach starIndex, because the
    /// previous values index starIndex - 1.
    /// </summary>
    public void UpdateEvolutionSuccessPanel(HeroData heroData)
    {

        // The previous photo differs only by star - 1; level, grade and icon are the same.
        perHeroInfo.UpdateContent(heroData.dynamicData.level, heroData.dynamicData.star - 1, heroData.dynamicData.grade, heroData.icon);
        currentHeroInfo.UpdateContent(heroData.dynamicData.level, heroData.dynamicData.star, heroData.dynamicData.grade, heroData.icon);

        // Growth tables hold tenths, so a stored 25 shows as "2.5".
        txtPreStrengthGrow.text = (heroData.strengthGrowup[heroData.dynamicData.starIndex - 1] / 10f).ToString();
        txtPreIntelligenceGrow .text = (heroData.intelligenceGrowup [heroData.dynamicData.starIndex - 1] / 10f).ToString();
        txtPreAgilityGrow.text = (heroData.agilityGrowup[heroData.dynamicData.starIndex - 1] / 10f).ToString();
        txtCurrentStrengthGrow.text = (heroData.strengthGrowup[heroData.dynamicData.starIndex] / 10f).ToString();
        txtCurrentIntelligenceGrow.text = (heroData.intelligenceGrowup[heroData.dynamicData.starIndex] / 10f).ToString();
        txtCurrentAgilityGrow.text = (heroData.agilityGrowup[heroData.dynamicData.starIndex] / 10f).ToString();
        // The gain is the growth difference times level, divided by 10f after the integer
        // multiply. Growth 25 to 30 at level 20 gives 100/10f = 10, shown in parentheses after the
        // localized Hero_strength text.
        txtStrengthChange.text = "(" + OTManager.Get("Hero_strength") + "+" + ((heroData.strengthGrowup[heroData.dynamicData.starIndex] - heroData.strengthGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10f).ToString() + 
            ")";
        txtIntelligenceChange.text = "(" + OTManager.Get("Hero_intelligence") + "+" + ((heroData.intelligenceGrowup[heroData.dynamicData.starIndex] - heroData.intelligenceGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10f).ToString() + 
            ")";
        txtAgilityChange.text = "(" + OTManager.Get("Hero_agility") + "+" + ((heroData.agilityGrowup[heroData.dynamicData.starIndex] - heroData.agilityGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10f).ToString() +
            ")";
    }
}
