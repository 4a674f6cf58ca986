/*
 * Field holder subclassing Layout_Panel. For each of strength, intelligence and agility growth it
 * keeps a previous label, a current label and a change label, plus btnClose and two
 * Layout_HeroPhoto views.
 */
using UnityEngine;

public class Layout_EvolutionSuccessPanel : Layout_Panel
{
    public UILabel txtPreStrengthGrow;
    public UILabel txtPreIntelligenceGrow;
    public UILabel txtPreAgilityGrow;
    public UILabel txtCurrentStrengthGrow;
    public UILabel txtCurrentIntelligenceGrow;
    public UILabel txtCurrentAgilityGrow;
    public UILabel txtStrengthChange;
    public UILabel txtIntelligenceChange;
    public UILabel txtAgilityChange;
    public UIButton btnClose;
    public Layout_HeroPhoto perHeroInfo;
    public Layout_HeroPhoto currentHeroInfo;
}
