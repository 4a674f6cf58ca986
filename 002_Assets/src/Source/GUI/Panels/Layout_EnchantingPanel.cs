/*
 * Layout_Panel subclass holding an enchanting screen's widgets: hero photo and name, enchant,
 * quick-enchant, select, close and help buttons, level, equipment, notice, cost and backpack
 * labels, an EquipDetail list, an AsynPhalanx, a progress player, colors and two cost positions.
 */
using System;
using System.Collections.Generic;
using Logic;
using UnityEngine;

public class Layout_EnchantingPanel : Layout_Panel
{
    public Layout_HeroPhoto heroPhoto;
    public UILabel txtHeroName;
    public UIButton btnEnchanting;
    public UIButton btnSelectHero;

    public UIButton btnQuickEnchant;
    public GameObject goQuickEnchantParent;
    public UILabel txtDiamondCost;

    public UIButton btnClose;
    public UIButton btnWebClose;

    public UILabel txtCurrentEnchantingLevel;
    public UILabel txtNextEnchantingLevel;

    public UILabel txtEquipName;
    public UILabel txtEquipLevel;
    public UILabel txtEquipInfo;
    public GameObject goEquipDesParent;

    public UILabel txtNotice;
    public GameObject goNoticeParent;

    public UILabel txtCost;

    public UILabel txtBackPackDes;

    public List<EquipDetail> equips;
    public AsynPhalanx phalanx;
    public ProgressAnimationPlayer slider;
    public UILabel txtEnchantingProcess;

    public GameObject enchantingParent;
    public GameObject enchantingProcessParent;

    public Color _noticeColor;
    public GameObject goIcon;
    public UIButton btnHelp;

    public Color32 desColor;
    public Color32 addColor;

    public Vector3 hasMaterialCostPos;
    public Vector3 noMaterialCostPos;
}

/// <summary>
/// Serializable group of one equipment entry's widget, parent button, icon, frame and star Phalanx,
/// so each element of the equips list edits as one nested Inspector block.
/// </summary>
[Serializable]
public class EquipDetail
{
    public UIWidget widget;
    public UIButton btnParent;
    public UISprite imgIcon;
    public UISprite imgFrame;

    public Phalanx starPhalanx;
}
