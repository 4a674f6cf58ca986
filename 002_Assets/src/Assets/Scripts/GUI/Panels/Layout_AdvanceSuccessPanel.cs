/*
 * Field holder subclassing Layout_Panel: previous and current health and power labels, two
 * Layout_HeroPhoto views, a goNewKill group with Icon, txtName and txtDes, btnClose, and two
 * stored close-button positions.
 */
using UnityEngine;

public class Layout_AdvanceSuccessPanel : Layout_Panel
{
    public UILabel txtPreHealth;
    public UILabel txtPrePower;
    public UILabel txtCurrentHealth;
    public UILabel txtCurrentPower;
    public UISprite imgBg;
    public UISprite imgBgFrame;
    public Layout_HeroPhoto perHeroInfo;
    public Layout_HeroPhoto currentHeroInfo;
    public GameObject goNewKill;
    public UIButton btnClose;
    public UISprite Icon;
    public UILabel txtName;
    public UILabel txtDes;
    public Vector3 hasNewSkillClosePos;
    public Vector3 defaltClosePos;
}
