/*
 * Layout_Panel subclass holding a PhalanxTeam and two labels, ableAdd and surplusTime.
 */
using Logic;
using UnityEngine;

public class Layout_SkillItemPanel : Layout_Panel
{
    public PhalanxTeam phalanx;
    public UILabel ableAdd;
    public UILabel surplusTime;
}
