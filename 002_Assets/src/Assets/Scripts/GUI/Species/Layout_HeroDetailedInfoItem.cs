/*
 * MonoBehaviour holding one hero detail view: star, type and name display, per-equipment lists,
 * fight power, level, experience and evolution progress, action buttons with background sprites,
 * effect objects, and four equipment-state colors.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;

public class Layout_HeroDetailedInfoItem : MonoBehaviour
{
    /// <summary>
    /// A plain serialized int set in the Inspector; despite its constant-style name it is not
    /// const, so each instance can hold its own value.
    /// </summary>
    public int COSTOFEVOLUTION;
    public List<UISprite> pngStartList;
    public UISprite pngHeroType;
    public UILabel txtHeroName;
    /// <summary>
    /// Starts five separate per-equipment lists; each length is set on its own in the Inspector,
    /// and nothing here keeps them equal.
    /// </summary>
    public List<UIButton> btnEquitMent;
    public List<UISprite> pngEquitMenGrade;
    public List<UISprite> pngEquitMengState;
    public List<UILabel> EquitTextState;
    public List<Phalanx> pngEquipStars;
    public UILabel txtFightPower;
    public UILabel txtLevel;
    public UILabel txtExperience;
    public UISprite pngEvolutionExperience;
    public UILabel txtEvolutionPercent;
    public UIButton btnExperienceUp;
    public UIButton btnAdvance;
    public UIButton btnGetTheSoulTone;
    public UIButton btnEvolution;
    public UIButton btnDetaild;
    public UIButton btnSkillUp;
    public UIButton btnAltas;
    public UIButton btnClose;
    public UISprite spDetaildBg;
    public UISprite spSkillUpBg;
    public UISprite imgAltasBg;
    public UILabel txtAdvance;
    public GameObject goAdvanceFX;
    public GameObject goEvolutionFX;
    public GameObject goHeroAnimationHeroPos;
    public Color canEquip;
    public Color hasEquip;
    public Color canForgin;
    public Color noEquip;
    //移动时间
    public float moveTime;
}
