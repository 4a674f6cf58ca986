/*
 * Layout_Panel subclass holding team setup widgets: power and team-number labels, three
 * AsynPhalanx rows, close, fight, reset and guild-save buttons, a scroll view, light sprites,
 * team-button and enemy Phalanx lists, and a countdown label.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;

public class Layout_FormationPanel : Layout_Panel
{
    public UILabel txtPower;
    public AsynPhalanx firstPhalanx;
    public AsynPhalanx secondPhalanx;
    public AsynPhalanx thirdPhalanx;
    public UIButton btnClose;
    public UIButton btnWebClose;
    public UIButton btnFight;
    public UILabel txtfight;
    public UISprite imgFight;
    public UISprite imgConfirm;
    public UILabel txtExpeditionLimit;
    /// <summary>
    /// Two stored int depths, one for selected and one for unselected menu buttons; this class
    /// holds them but does not apply them.
    /// </summary>
    public int btnMenuSeletedDepth;
    public int btnMenuUnselectDepth;

    public UIScrollView uiScrollView;
    public List<UISprite> animationLight;
    public Color hoverColor;
    public string offsetSpriteName;
    public int offset;

    public Phalanx phalanxBtn;
    public GameObject goTeamBtnParent;
    public UIButton btnResetTeam;
    public UIButton btnGuildTeamSave;

    public Phalanx enemyPhalanx;
    public UILabel txtTeamNum;

    public GameObject goTimeParent;
    public UILabel txtTimeCount;
}
