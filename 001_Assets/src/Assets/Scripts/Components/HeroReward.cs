/*
 * Shows one hero's reward card after a battle. The object starts hidden in Awake and only appears
 * once UpdateContent fills in the portrait, grade background, grade level and level. UpdateExp
 * then caps the granted experience at what is left up to the max-level threshold and animates the
 * bar through SmoothSlider. The bar target comes from CalcLvupProgress, whose integer part counts
 * thresholds crossed. Every UI property forwards to a Layout_HeroReward that is fetched once and
 * cached.
 */
using UnityEngine;
using System;

public class HeroReward : MonoBehaviour {

    private Layout_HeroReward _mLayout;
    private Layout_HeroReward _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_HeroReward>();
            }
            return _mLayout;
        }
    }


    public UISprite imgPhoto { get { return _layout.imgPhoto; } }

    public UILabel txtLv { get { return _layout.txtLv; } }

    public UISlider barExp { get { return _layout.barExp; } }

    public UILabel txtExp { get { return _layout.txtExp; } }

    public UILabel txtLvup { get { return _layout.txtLvup; } }

    public UISprite imgGrade { get { return _layout.imgGrade; } }

    public int MAX_LEVEL { get { return _layout.MAX_LEVEL; } }

    public UILabel labelExpFull { get { return _layout.labelExpFull; } }

    public UILabel txtGradeLevel { get { return _layout.txtGradeLevel; } }

    void Awake() {
        gameObject.SetActive(false);
    }

    public void UpdateContent(HeroData hero) {

        txtLvup.alpha = 0;
        imgPhoto.spriteName = hero.icon;
        // The grade colour index is padded to two digits to build the background sprite name, so
        // colour 3 gives "BG03".
        imgGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(hero.dynamicData.grade).ToString().PadLeft(2, '0');
		txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(hero.dynamicData.grade);
		
		gameObject.SetActive(true);
        txtLv.text = hero.dynamicData.level.ToString();
    }

    public void UpdateExp(HeroData hero, int _exp) {

        int MAX_LEVEL = PlayerManager.instance.GetPlayerLevelUpData().hero_max_lv;

        // When the max level reaches past the end of the table, the index drops one more so it
        // stays in range. For example, with max 60 and a table of 60 entries it reads entry 58.
        int totalExp = hero.experienceLevel[MAX_LEVEL - (MAX_LEVEL >= hero.experienceLevel.Count ? 2 : 1)];
        int leftExp = totalExp - hero.dynamicData.exp;
        // Experience beyond the max-level threshold is cut off, and a cut (exp < _exp) later shows
        // the bar as full.
        int exp = Math.Min(_exp, leftExp);

        int level = hero.dynamicData.level;
        barExp.value =  hero.lvupProgress;
        if (level < hero.experienceLevel.Count) {

            float lvupProgress = CalcLvupProgress( hero, level - 1, hero.dynamicData.exp + exp);
            // The completion callback bumps only the displayed level and reveals the level-up
            // label. The stored level in hero data is not changed here.
            Pool.GetComponent<SmoothSlider>(barExp).Do(lvupProgress, lvupProgress, () => {
                level++;
                txtLvup.alpha = 1;
                txtLv.text = level.ToString();
                txtLv.alpha = 1;
			}, true , false);
        } else {
            txtLv.alpha = 1;
            txtLv.text = level.ToString();
            txtLvup.alpha = 0;
        }
        hero.dynamicData.exp += exp;

        // At level 90 the bar is always shown as full, whatever the amount gained.
        if (hero.dynamicData.level == 90) {
            barExp.foregroundWidget.color = HeroManager.instance.fullExpColor;
            labelExpFull.gameObject.SetActive(true);
        } else {

            if (exp < _exp) {
                barExp.foregroundWidget.color = HeroManager.instance.fullExpColor;
                labelExpFull.gameObject.SetActive(true);
            } else {
                barExp.foregroundWidget.color = HeroManager.instance.notFullExpColor;
                labelExpFull.gameObject.SetActive(false);
            }
        }
        // The shown gain is clamped to between 0 and the amount granted.
        txtExp.text = "EXP+" + Mathf.Clamp(hero.experienceForShow, 0, _exp);
    }

    /// <summary>
    /// experienceLevel is treated as cumulative thresholds. The loop advances past each threshold
    /// exp has reached, and the fraction inside the current band is added to the count of
    /// thresholds passed. Trace with thresholds [100, 250, 450, 700], index 0 and exp 300: it
    /// passes 100 and 250, stops at 450, and returns 2 + (300-250)/(450-250) = 2.25.
    /// </summary>
    float CalcLvupProgress(HeroData hero, int index, int exp) {

        float progress = 0;
        int inc = 0;
        int MAX_LEVEL = PlayerManager.instance.GetPlayerLevelUpData().hero_max_lv;

        while (exp >= hero.experienceLevel[index] && index < MAX_LEVEL - 1 && index < hero.experienceLevel.Count - 1) {
            index++;
            inc++;
        }
        if (index <= 0) {
            progress = exp * 1.0f / hero.experienceLevel[index];

        } else if (index >= hero.experienceLevel.Count - 1) {
            progress = 1;
        } else {
            progress = Mathf.Min(1, (exp - hero.experienceLevel[index - 1]) * 1.0f / (hero.experienceLevel[index] - hero.experienceLevel[index - 1]));
        }

        return progress + inc;
    }
}
