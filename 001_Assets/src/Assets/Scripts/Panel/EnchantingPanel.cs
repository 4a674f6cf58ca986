/*
 * Drives a screen where the player picks a hero, picks one of that hero's six equipment slots, and
 * raises the slot's enchanting experience either with backpack materials paid in coins or by a
 * quick enchant paid in diamonds. UpdateEnchantingPanel is a switch on EnchantState that redraws
 * the panel for each step. Click handlers either call it directly or post facade notifications
 * carrying a state and the hero id. _heroData, _selectEquipIndex, _equipTplItem and the
 * per-experience prices are shared across steps, and the EnchantingProxy holds the chosen
 * equipment's experience data and the materials added so far. Select_Equip must run before either
 * enchant button is used, because it sets the prices and hands the equipment's template and
 * experience to the proxy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class EnchantingPanel : Panel
{
    /// <summary>
    /// Steps and results the panel can show; UpdateEnchantingPanel picks one branch per value, and
    /// notifications pass one of these along with a hero id.
    /// </summary>
    public enum EnchantState
    {
        Not_Select_Hero, 
        Select_Hero, 
        Select_Equip, 
        Select_BackPack, 
        Select_Mismatch_Condition_Equip, 
        Select_Material, 
        No_Select_Material, 
        Enchanting_Exp_Full, 
        Enchanting_Success
    }

    /// <summary>
    /// Backing field for the lazily fetched _layout property; stays null until the first access.
    /// </summary>
    private Layout_EnchantingPanel _mLayout;

    private HeroPhoto _heroPhoto;

    /// <summary>
    /// Id of the shown hero; 0 means none, and UpdateEnchantingPanel keeps the stored id whenever
    /// it is passed 0.
    /// </summary>
    private int _selectHeroId;

    /// <summary>
    /// Hero record looked up in the Select_Hero step and fetched again after a successful enchant;
    /// the equipment slots are indexed from its equips list.
    /// </summary>
    private HeroData _heroData;

    /// <summary>
    /// Subtype value that the backpack sort checks to put these consumables ahead of other
    /// materials; the sort compares against the literal 2.
    /// </summary>
    private const int ENCHANT_MAT_SUBTYPE = 2;

    /// <summary>
    /// Slot (0 to 5) of the equipment being enchanted; it only changes when the clicked item's
    /// grade colour is at least 2.
    /// </summary>
    private int _selectEquipIndex;

    private string equipProperty;

    private Dictionary<int, SingleProperty> _addSingleEquipProperty;

    private StringBuilder _allEquipData;

    /// <summary>
    /// Enchanting level derived from an equipment's stored experience; the slot loops overwrite it,
    /// so it only matches the selected slot after Select_Equip has run.
    /// </summary>
    private int _equipEnchantingLevel;

    /// <summary>
    /// Level that the proxy's running experience would reach, including the materials added so far;
    /// used only to redraw the Select_Material step.
    /// </summary>
    private int _tempEquipEnchantingLevel;

    /// <summary>
    /// Coin price of one point of enchanting experience, read from the enchanting template for the
    /// equipment's grade colour.
    /// </summary>
    private int _perExpCostMoney;

    /// <summary>
    /// Diamond price of one point of experience for a quick enchant, read from the same template as
    /// the coin price.
    /// </summary>
    private int _perExpCostDiamond;

    /// <summary>
    /// Template of the most recently inspected equipment; the slot loops leave the last enabled
    /// slot here until Select_Equip sets it back to the selected slot.
    /// </summary>
    private EquipTplItem _equipTplItem;

    /// <summary>
    /// Backpack items that give enchanting experience, in the order shown in the phalanx grid;
    /// _ShowEnchantingMaterial relies on the two orders matching.
    /// </summary>
    private List<ItemGoods> _materialList;

    private Layout_EnchantingPanel _layout
    {
        get
        {
            // Fetches the layout component on first use and caches it, so every wrapper property
            // below shares one lookup.
            if (this._mLayout == null)
            {
                this._mLayout = base.GetComponent<Layout_EnchantingPanel>();
            }
            return this._mLayout;
        }
    }

    public HeroPhoto heroPhoto
    {
        get
        {
            // The pooled HeroPhoto component is resolved once from the layout's hero photo object
            // and then reused.
            if (this._heroPhoto == null)
            {
                this._heroPhoto = Pool.GetComponent<HeroPhoto>(this._layout.heroPhoto);
            }
            return this._heroPhoto;
        }
    }

    public UILabel txtHeroName
    {
        get
        {
            return this._layout.txtHeroName;
        }
    }

    public UIButton btnEnchanting
    {
        get
        {
            return this._layout.btnEnchanting;
        }
    }

    public UIButton btnSelectHero
    {
        get
        {
            return this._layout.btnSelectHero;
        }
    }

    public UIButton btnQuickEnchant
    {
        get
        {
            return this._layout.btnQuickEnchant;
        }
    }

    public GameObject goQuickEnchantParent
    {
        get
        {
            return this._layout.goQuickEnchantParent;
        }
    }

    public UILabel txtDiamondCost
    {
        get
        {
            return this._layout.txtDiamondCost;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return this._layout.btnClose;
        }
    }

    public UIButton btnWebClose
    {
        get
        {
            return this._layout.btnWebClose;
        }
    }

    public UILabel txtCurrentEnchantingLevel
    {
        get
        {
            return this._layout.txtCurrentEnchantingLevel;
        }
    }

    public UILabel txtNextEnchantingLevel
    {
        get
        {
            return this._layout.txtNextEnchantingLevel;
        }
    }

    public UILabel txtEquipName
    {
        get
        {
            return this._layout.txtEquipName;
        }
    }

    public UILabel txtEquipLevel
    {
        get
        {
            return this._layout.txtEquipLevel;
        }
    }

    public UILabel txtEquipInfo
    {
        get
        {
            return this._layout.txtEquipInfo;
        }
    }

    public GameObject goEquipDesParent
    {
        get
        {
            return this._layout.goEquipDesParent;
        }
    }

    public UILabel txtNotice
    {
        get
        {
            return this._layout.txtNotice;
        }
    }

    public GameObject goNoticeParent
    {
        get
        {
            return this._layout.goNoticeParent;
        }
    }

    public UILabel txtCost
    {
        get
        {
            return this._layout.txtCost;
        }
    }

    public UILabel txtBackPackDes
    {
        get
        {
            return this._layout.txtBackPackDes;
        }
    }

    public List<EquipDetail> equips
    {
        get
        {
            return this._layout.equips;
        }
    }

    public AsynPhalanx phalanx
    {
        get
        {
            return this._layout.phalanx;
        }
    }

    public ProgressAnimationPlayer slider
    {
        get
        {
            return this._layout.slider;
        }
    }

    public UILabel txtEnchantingProcess
    {
        get
        {
            return this._layout.txtEnchantingProcess;
        }
    }

    public GameObject enchantingParent
    {
        get
        {
            return this._layout.enchantingParent;
        }
    }

    public GameObject enchantingProcessParent
    {
        get
        {
            return this._layout.enchantingProcessParent;
        }
    }

    public Color _noticeColor
    {
        get
        {
            return this._layout._noticeColor;
        }
    }

    public GameObject goIcon
    {
        get
        {
            return this._layout.goIcon;
        }
    }

    public UIButton btnHelp
    {
        get
        {
            return this._layout.btnHelp;
        }
    }

    public Color32 desColor
    {
        get
        {
            return this._layout.desColor;
        }
    }

    public Color32 addColor
    {
        get
        {
            return this._layout.addColor;
        }
    }

    public Vector3 hasMaterialCostPos
    {
        get
        {
            return this._layout.hasMaterialCostPos;
        }
    }

    public Vector3 noMaterialCostPos
    {
        get
        {
            return this._layout.noMaterialCostPos;
        }
    }

    private EnchantingProxy proxy
    {
        get
        {
            // Retrieved from the PureMVC facade on each access rather than cached, so it always
            // resolves to the registered EnchantingProxy instance.
            return Facade.Instance.RetrieveProxy(EnchantingProxy.NAME) as EnchantingProxy;
        }
    }

    /// <summary>
    /// Resets the selection state and subscribes each click handler; _Dispose removes the same
    /// handlers, so a handler added here needs a matching removal there.
    /// </summary>
    protected override void _Init()
    {
        this._selectHeroId = 0;
        this._selectEquipIndex = 0;
        this._equipEnchantingLevel = 0;
        this.equipProperty = string.Empty;
        this._addSingleEquipProperty = new Dictionary<int, SingleProperty>();
        this._allEquipData = new StringBuilder();
        // Every equipment slot shares one handler, which later finds the clicked slot by comparing
        // game objects.
        this.equips.ForEach(delegate(EquipDetail item)
	        {
	            Pool.GetComponent<UIEventListener>(item.btnParent).onClick += this._OnClickEquip;
	        });
        Pool.GetComponent<UIEventListener>(this.btnEnchanting).onClick += this._OnEnchantingClick;
        Pool.GetComponent<UIEventListener>(this.btnQuickEnchant).onClick += this._OnQuickEnchantingClick;
        Pool.GetComponent<UIEventListener>(this.btnSelectHero).onClick += this._OnHeroIconClick;
        Pool.GetComponent<UIEventListener>(this.heroPhoto).onClick += this._OnHeroIconClick;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this._OnCloseBtnClick;
        Pool.GetComponent<UIEventListener>(this.txtBackPackDes).onClick += this._OnBackPackClick;
        Pool.GetComponent<UIEventListener>(this.btnHelp).onClick += this._OnHelpClick;
        // The web close button is optional in the layout; the Unity object test skips it when it
        // is not assigned.
        if (this.btnWebClose)
        {
            this.btnWebClose.gameObject.SetActive(false);
        }
        this.btnClose.gameObject.SetActive(true);
    }

    /// <summary>
    /// Tears down in the opposite direction from _Init: stops a pending notice hide, drops the
    /// proxy's materials and the cached template and list, and unsubscribes every click handler.
    /// </summary>
    protected override void _Dispose()
    {
        // A hide queued by _ShowNotice would otherwise still fire after the panel is disposed.
        if (IsInvoking("_HideNotice"))
        {
            CancelInvoke("_HideNotice");
        }
        this.proxy.ClearAllMaterials();
        this._equipTplItem = null;
        this._materialList = null;
        this.equips.ForEach(delegate(EquipDetail item)
        {
            // A new delegate built from the same method and target compares equal to the one
            // added, so this removes the subscription made in _Init.
            Pool.GetComponent<UIEventListener>(item.btnParent).onClick -= new UIEventListener.VoidDelegate(this._OnClickEquip);
        });
        Pool.GetComponent<UIEventListener>(this.btnEnchanting).onClick -= new UIEventListener.VoidDelegate(this._OnEnchantingClick);
        Pool.GetComponent<UIEventListener>(this.btnQuickEnchant).onClick -= new UIEventListener.VoidDelegate(this._OnQuickEnchantingClick);
        Pool.GetComponent<UIEventListener>(this.btnSelectHero).onClick -= new UIEventListener.VoidDelegate(this._OnHeroIconClick);
        Pool.GetComponent<UIEventListener>(this.heroPhoto).onClick -= new UIEventListener.VoidDelegate(this._OnHeroIconClick);
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= new UIEventListener.VoidDelegate(this._OnCloseBtnClick);
        Pool.GetComponent<UIEventListener>(this.txtBackPackDes).onClick -= new UIEventListener.VoidDelegate(this._OnBackPackClick);
        Pool.GetComponent<UIEventListener>(this.btnHelp).onClick -= new UIEventListener.VoidDelegate(this._OnHelpClick);
    }

    protected override void _Opened()
    {
        base._Opened();
    }

    private void _OnHelpClick(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_ENCHANTING_RULE_PANEL");
    }

    private void _OnQuickEnchantingClick(GameObject go)
    {
        // Required diamonds = (total experience of the proxy's equipment − the slot's current
        // experience) × diamond price; for example (1000 − 800) × 2 = 400 diamonds. The request is
        // only sent if the player has at least that many.
        if (PlayerManager.me.playerDiamond < (this.proxy.currentEnchatingEquip.GetAllExp() - this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp) * this._perExpCostDiamond)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            return;
        }
        // The first argument 2 marks this request as a quick enchant; the material enchant sends 1
        // with the same hero and slot.
        this.proxy.SendEnchantingEquip(2, this._heroData.tplID, (byte)this._selectEquipIndex);
    }

    private void _OnClickEquip(GameObject go)
    {
        // Finds the slot whose button object is the clicked one and takes its position in equips
        // as the slot index.
        int index = this.equips.IndexOf(this.equips.Find(match: delegate (EquipDetail item)
	        {
	            return item.btnParent.gameObject == go;
	        }));
        EquipTplItem equipTpl = HeroManager.instance.GetEquipTpl(this._heroData.equips[index].baseEquipID[(int)this._heroData.dynamicData.gradeIndex]);
        // Equipment whose grade colour is below 2 cannot be enchanted; the panel shows a notice
        // and the previous selection stays.
        if ((int)equipTpl.gradeColor < 2)
        {
            this.UpdateEnchantingPanel(EnchantingPanel.EnchantState.Select_Mismatch_Condition_Equip, this._selectHeroId);
            return;
        }
        this._selectEquipIndex = index;
        // The slot is selected through a notification rather than a direct call, with the current
        // hero id so the hero stays the same.
        Facade.Instance.SendNotification("UPDATE_ENCHANTING_PANEL", new object[]
	    {
	        EnchantingPanel.EnchantState.Select_Equip,
	        this._selectHeroId
	    });
    }

    private void _OnBackPackClick(GameObject go)
    {
        Facade.Instance.SendNotification("UPDATE_ENCHANTING_PANEL", new object[]
	    {
	        EnchantingPanel.EnchantState.Select_BackPack,
	        this._selectHeroId
	    });
    }

    private void _OnEnchantingClick(GameObject go)
    {
        // Enchanting with no material experience added only shows a notice; passing hero id 0
        // keeps the current hero.
        if (this.proxy.GetAllMaterialsExp() <= 0)
        {
            this.UpdateEnchantingPanel(EnchantingPanel.EnchantState.No_Select_Material, 0);
            return;
        }
        // Coins needed = min(material experience, experience still missing) × coin price, so
        // surplus material experience costs nothing; for example materials 300, total 1000,
        // current 800 gives min(300, 200) = 200, and 200 × 5 = 1000 coins.
        if (PlayerManager.me.playerCoin < ((this.proxy.GetAllMaterialsExp() <= (this.proxy.GetCurrentEquipAllEnchantingExp() - this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp)) ? this.proxy.GetAllMaterialsExp() : (this.proxy.GetCurrentEquipAllEnchantingExp() - this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp)) * this._perExpCostMoney)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);
            return;
        }
        // The first argument 1 marks a material enchant for the selected hero and slot.
        this.proxy.SendEnchantingEquip(1, this._heroData.tplID, (byte)this._selectEquipIndex);
    }

    private void _OnCloseBtnClick(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_ENCHANTING_PANEL");
    }

    private void _OnHeroIconClick(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_ENCHATING_SELECT_HERO_PANEL");
    }

    /// <summary>
    /// Redraws the panel for one step. Some steps reuse fields set by earlier ones: Select_Material
    /// and the cost checks need Select_Equip to have set _equipTplItem and the prices, and
    /// Select_Hero needs a valid _selectHeroId.
    /// </summary>
    public void UpdateEnchantingPanel(EnchantingPanel.EnchantState state = EnchantingPanel.EnchantState.Not_Select_Hero, int selectHeroId = 0)
    {
        // 0 means "no change", so callers that only want a notice can pass 0 without losing the
        // selected hero.
        if (selectHeroId != 0)
        {
            this._selectHeroId = selectHeroId;
        }
        switch (state)
        {
            // Empty state: the hero photo is cleared, every equipment and enchanting area is
            // hidden, and the notice asks for a hero, with no auto-hide.
            case EnchantingPanel.EnchantState.Not_Select_Hero:
                this.heroPhoto.UpdateContent(0, 0, "BG19");
                this.equips.ForEach(delegate (EquipDetail item)
			        {
			            item.btnParent.gameObject.SetActive(false);
			        });
                this.goEquipDesParent.SetActive(false);
                this.phalanx.gameObject.SetActive(false);
                this.txtBackPackDes.gameObject.SetActive(false);
                this.goEquipDesParent.gameObject.SetActive(false);
                this.enchantingParent.gameObject.SetActive(false);
                this.enchantingProcessParent.gameObject.SetActive(false);
                this.goNoticeParent.SetActive(true);
                this.goQuickEnchantParent.SetActive(false);
                this.txtNotice.text = OTManager.Get("select_hero", new string[0]);
                this.txtHeroName.text = string.Empty;
                break;
            case EnchantingPanel.EnchantState.Select_Hero:
                // Looks up the hero by the stored id; the following loop assumes both the layout
                // and the hero have six equipment slots.
                this._heroData = HeroManager.instance.GetHeroByPetid(this._selectHeroId);
                this.heroPhoto.UpdateContent((int)this._heroData.dynamicData.star, this._heroData.dynamicData.grade, this._heroData.icon);
                for (int i = 0; i < 6; i++)
                {
                    this.equips[i].btnParent.gameObject.SetActive(true);
                    this.equips[i].widget.alpha = 1f;
                    // Enabled slots show their equipment icon, a grade-coloured frame and, above
                    // level 0, one star per enchanting level; disabled slots get placeholder
                    // sprites and an unclickable button.
                    if (this._heroData.equips[i].dynamicData.isEnabled)
                    {
                        this._equipTplItem = HeroManager.instance.GetEquipTpl(this._heroData.equips[i].baseEquipID[(int)this._heroData.dynamicData.gradeIndex]);
                        this.equips[i].imgFrame.color = ItemManager.instance.GetGradeColor((int)this._equipTplItem.gradeColor);
                        this.equips[i].imgIcon.spriteName = this._equipTplItem.icon.ToString();
                        this.equips[i].btnParent.normalSprite = this._equipTplItem.icon.ToString();
                        this.equips[i].btnParent.hoverSprite = this._equipTplItem.icon.ToString();
                        this.equips[i].btnParent.pressedSprite = this._equipTplItem.icon.ToString();
                        this.equips[i].btnParent.disabledSprite = this._equipTplItem.icon.ToString();
                        this.equips[i].btnParent.isEnabled = true;
                        // The level is computed from the slot's stored experience and its grade
                        // colour, since a given amount of experience maps to different levels for
                        // different grades.
                        this._equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(this._heroData.equips[i].dynamicData.enchantExp, (int)this._equipTplItem.gradeColor);
                        if (this._equipEnchantingLevel > 0)
                        {
                            this.equips[i].starPhalanx.gameObject.SetActive(true);
                            this.equips[i].starPhalanx.Reset(this._equipEnchantingLevel, 1, this._equipEnchantingLevel);
                        }
                        else
                        {
                            this.equips[i].starPhalanx.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Placeholder appearance for a disabled slot; the frame colour is reset to
                        // grade 0 so no earlier colour is left on it.
                        this.equips[i].imgFrame.spriteName = "BG01";
                        this.equips[i].imgIcon.spriteName = "gocha";
                        this.equips[i].btnParent.normalSprite = "gocha";
                        this.equips[i].btnParent.hoverSprite = "gocha";
                        this.equips[i].btnParent.pressedSprite = "gocha";
                        this.equips[i].btnParent.disabledSprite = "gocha";
                        this.equips[i].btnParent.isEnabled = false;
                        this.equips[i].starPhalanx.gameObject.SetActive(false);
                        this.equips[i].imgFrame.color = ItemManager.instance.GetGradeColor(0);
                    }
                }
                this.goEquipDesParent.SetActive(true);
                this.phalanx.gameObject.SetActive(false);
                this.txtBackPackDes.gameObject.SetActive(false);
                this.goEquipDesParent.gameObject.SetActive(false);
                this.enchantingParent.gameObject.SetActive(false);
                this.enchantingProcessParent.gameObject.SetActive(false);
                this.goQuickEnchantParent.SetActive(false);
                this._ShowNotice(OTManager.Get("select_equip", new string[0]), false);
                this.txtHeroName.text = this._heroData.name;
                break;
            case EnchantingPanel.EnchantState.Select_Equip:
                this.Select_Equip();
                break;
            case EnchantingPanel.EnchantState.Select_BackPack:
                this.txtBackPackDes.gameObject.SetActive(false);
                this.phalanx.gameObject.SetActive(true);
                // Only items that give enchanting experience are offered as materials.
                this._materialList = ItemManager.instance.goods.FindAll(delegate (ItemGoods item)
	            {
	                return item.goodsEntity.enchantingExp > 0;
	            });
                // Sort rule: consumables with subtype 2 come first, then each group by enchanting
                // experience in ascending order; for example a subtype-2 consumable worth 500
                // comes before any other item worth 50.
                this._materialList.Sort(delegate (ItemGoods l,ItemGoods r)
	            {
	                bool lFirst = l.goodsType == ItemGoods.GoodsType.CONSUMABLE && l.goodsEntity.subtype == 2;
	                bool rFirst = r.goodsType == ItemGoods.GoodsType.CONSUMABLE && r.goodsEntity.subtype == 2;
	                if (lFirst && !rFirst)
	                {
	                    return -1;
	                }
	                if (!lFirst && rFirst)
	                {
	                    return 1;
	                }
	                return l.goodsEntity.enchantingExp.CompareTo(r.goodsEntity.enchantingExp);
	            });
                // Reopening the backpack discards materials already added, so the proxy's totals
                // start again from zero.
                this.proxy.ClearAllMaterials();
                int count = this._materialList.Count;
                // The grid has six columns: rows = (count − 1) / 6 + 1 and columns = min(count,
                // 6). For 14 items that is 3 rows and 6 columns; for 0 items the integer division
                // gives 1 row and 0 columns.
                this.phalanx.Build<EnchantingMaterialItem, ItemGoods>((count - 1) / 6 + 1, (count >= 6) ? 6 : count, this._materialList.ToArray());
                break;
            case EnchantingPanel.EnchantState.Select_Material:
                this.goNoticeParent.SetActive(false);
                // With materials added, the cost label shows the coin price of the experience that
                // will actually be used (the same capped formula as _OnEnchantingClick) next to
                // the coin icon; otherwise it shows a "no material" text at the other position.
                if (this.proxy.GetAllMaterialsExp() > 0)
                {
                    this.txtCost.text = string.Concat(new object[]
			        {
			            ((this.proxy.GetAllMaterialsExp() <= (this.proxy.GetCurrentEquipAllEnchantingExp() - this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp)) ? this.proxy.GetAllMaterialsExp() : (this.proxy.GetCurrentEquipAllEnchantingExp() - this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp)) * this._perExpCostMoney,
			            string.Empty
			        });
                    this.txtCost.transform.localPosition = this.hasMaterialCostPos;
                    this.goIcon.SetActive(true);
                }
                else
                {
                    this.txtCost.text = OTManager.Get("no_material_add", new string[0]);
                    this.txtCost.transform.localPosition = this.noMaterialCostPos;
                    this.goIcon.SetActive(false);
                }
                // The fly-to-bar animation and the floating "+experience" label only play when the
                // proxy reports a newly selected material.
                if (this.proxy.currentSelectMaterial != null)
                {
                    this._ShowEnchantingMaterial();
                    this._ShowEnchantingExp(this.proxy.currentSelectMaterial.goodsEntity.enchantingExp.ToString());
                }
                // Level that the proxy's running experience (stored experience plus materials)
                // would reach, used for the labels below.
                this._tempEquipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(this.proxy.currentEquipExp, (int)this._equipTplItem.gradeColor);
                // Below the total, the bar and labels show progress within the level that would be
                // reached. At or above the total, the bar is full and the labels show the previous
                // level moving to the reached one.
                if (this.proxy.currentEquipExp < this.proxy.GetCurrentEquipAllEnchantingExp())
                {
                    // The bar is only animated when progress in the level does not exceed that
                    // level's maximum, so the fill ratio stays at or below 1.
                    if (this.proxy.GetCurrentLevelExp() <= EnchantingManager.instance.GetCurrentLevelMaxChantingExp((int)this._equipTplItem.gradeColor, EnchantingManager.instance.GetEnchantingLevel(this.proxy.currentEquipExp, (int)this._equipTplItem.gradeColor)))
                    {
                        this.slider.AddAndPlay((float)this.proxy.GetCurrentLevelExp() / (float)EnchantingManager.instance.GetCurrentLevelMaxChantingExp((int)this._equipTplItem.gradeColor, this._tempEquipEnchantingLevel), false);
                    }
                    this.txtEnchantingProcess.text = this.proxy.GetCurrentLevelExp() + "/" + EnchantingManager.instance.GetCurrentLevelMaxChantingExp((int)this._equipTplItem.gradeColor, this._tempEquipEnchantingLevel);
                    this.txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + this._tempEquipEnchantingLevel, new string[0]);
                    this.txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (this._tempEquipEnchantingLevel + 1), new string[0]);
                }
                else if (this.proxy.currentEquipExp >= this.proxy.GetCurrentEquipAllEnchantingExp())
                {
                    this.slider.AddAndPlay(1f, false);
                    // At full experience the level counter has moved one step past the last
                    // level's range, so the previous level's maximum is shown as both numerator
                    // and denominator, for example 500/500.
                    int currentLevelMaxChantingExp = EnchantingManager.instance.GetCurrentLevelMaxChantingExp((int)this._equipTplItem.gradeColor, this._tempEquipEnchantingLevel - 1);
                    this.txtEnchantingProcess.text = currentLevelMaxChantingExp + "/" + currentLevelMaxChantingExp;
                    this.txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + (this._tempEquipEnchantingLevel - 1), new string[0]);
                    this.txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + this._tempEquipEnchantingLevel, new string[0]);
                }
                break;
            case EnchantingPanel.EnchantState.Enchanting_Success:
                // Reloads the hero so the slot icons and stars reflect the experience after the
                // enchant.
                this._heroData = HeroManager.instance.GetHeroByPetid(this._heroData.tplID);
                this._ShowNotice(OTManager.Get("enchanting_success", new string[0]), true);
                // Same slot drawing as Select_Hero. Each enabled slot also overwrites the prices,
                // so after the loop they belong to the last enabled slot until Select_Equip sets
                // them again.
                for (int j = 0; j < 6; j++)
                {
                    this.equips[j].btnParent.gameObject.SetActive(true);
                    if (this._heroData.equips[j].dynamicData.isEnabled)
                    {
                        this._equipTplItem = HeroManager.instance.GetEquipTpl(this._heroData.equips[j].baseEquipID[(int)this._heroData.dynamicData.gradeIndex]);
                        this.equips[j].imgFrame.color = ItemManager.instance.GetGradeColor((int)this._equipTplItem.gradeColor);
                        this.equips[j].imgIcon.spriteName = this._equipTplItem.icon.ToString();
                        this.equips[j].btnParent.normalSprite = this._equipTplItem.icon.ToString();
                        this.equips[j].btnParent.hoverSprite = this._equipTplItem.icon.ToString();
                        this.equips[j].btnParent.pressedSprite = this._equipTplItem.icon.ToString();
                        this.equips[j].btnParent.disabledSprite = this._equipTplItem.icon.ToString();
                        this.equips[j].btnParent.isEnabled = true;
                        this._equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(this._heroData.equips[j].dynamicData.enchantExp, (int)this._equipTplItem.gradeColor);
                        this._perExpCostMoney = EnchantingManager.instance.GetEnchantingTpl((int)this._equipTplItem.gradeColor).enchanting_cost;
                        this._perExpCostDiamond = EnchantingManager.instance.GetEnchantingTpl((int)this._equipTplItem.gradeColor).diamond_cost;
                        if (this._equipEnchantingLevel > 0)
                        {
                            this.equips[j].starPhalanx.gameObject.SetActive(true);
                            this.equips[j].starPhalanx.Reset(this._equipEnchantingLevel, 1, this._equipEnchantingLevel);
                        }
                        else
                        {
                            this.equips[j].starPhalanx.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        this.equips[j].imgFrame.spriteName = "BG01";
                        this.equips[j].imgIcon.spriteName = "gocha";
                        this.equips[j].btnParent.normalSprite = "gocha";
                        this.equips[j].btnParent.hoverSprite = "gocha";
                        this.equips[j].btnParent.pressedSprite = "gocha";
                        this.equips[j].btnParent.disabledSprite = "gocha";
                        this.equips[j].btnParent.isEnabled = false;
                        this.equips[j].starPhalanx.gameObject.SetActive(false);
                    }
                }
                // Redraws the selected slot after the enchant, which also clears the proxy's
                // materials and resets prices and bar for that slot.
                this.Select_Equip();
                break;
            case EnchantingPanel.EnchantState.Select_Mismatch_Condition_Equip:
                this._ShowNotice(OTManager.Get("select_mismatch_condition_equip", new string[0]), true);
                break;
            case EnchantingPanel.EnchantState.Enchanting_Exp_Full:
                this._ShowNotice(OTManager.Get("enchanting_exp_full", new string[0]), true);
                break;
            case EnchantingPanel.EnchantState.No_Select_Material:
                this._ShowNotice(OTManager.Get("no_material_add", new string[0]), true);
                break;
        }
    }

    /// <summary>
    /// Shows a notice, optionally hiding it after one second; any hide already queued is cancelled
    /// first so it cannot remove this newer text early.
    /// </summary>
    private void _ShowNotice(string notice, bool isAutoHide = true)
    {
        if (base.IsInvoking("_HideNotice"))
        {
            base.CancelInvoke("_HideNotice");
        }
        this.goNoticeParent.SetActive(true);
        this.txtNotice.text = notice;
        if (isAutoHide)
        {
            // Invoke looks the method up by name, so renaming _HideNotice would silently stop the
            // auto-hide.
            base.Invoke("_HideNotice", 1f);
        }
    }

    /// <summary>
    /// Prepares the chosen slot for enchanting: it resets the material state, reloads template and
    /// prices, passes the template and stored experience to the proxy, dims the other slots, and
    /// fills the bar, cost and property texts.
    /// </summary>
    private void Select_Equip()
    {
        // Materials chosen for a different slot or before an enchant must not carry over to this
        // one.
        this.proxy.ClearAllMaterials();
        this.txtBackPackDes.gameObject.SetActive(true);
        this.phalanx.gameObject.SetActive(false);
        this.goEquipDesParent.gameObject.SetActive(true);
        this.enchantingParent.gameObject.SetActive(true);
        this.enchantingProcessParent.gameObject.SetActive(true);
        this.goNoticeParent.SetActive(true);
        this.goIcon.SetActive(false);
        this.txtCost.transform.localPosition = this.noMaterialCostPos;
        // An older auto-hide must not clear the notice text set further down.
        if (IsInvoking("_HideNotice"))
        {
            CancelInvoke("_HideNotice");
        }

        // The template depends on the hero's grade index, because each slot lists one base
        // equipment id per grade.
        this._equipTplItem = HeroManager.instance.GetEquipTpl(this._heroData.equips[this._selectEquipIndex].baseEquipID[(int)this._heroData.dynamicData.gradeIndex]);
        this._perExpCostMoney = EnchantingManager.instance.GetEnchantingTpl(this._equipTplItem.gradeColor).enchanting_cost;
        this._perExpCostDiamond = EnchantingManager.instance.GetEnchantingTpl(this._equipTplItem.gradeColor).diamond_cost;
        this._equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp, (int)this._equipTplItem.gradeColor);
        this.txtEquipName.text = this._equipTplItem.name;
        this.txtEquipLevel.text = OTManager.Get("enchant_level" + this._equipEnchantingLevel, new string[0]);
        // The proxy's progress and cost methods work from this template and stored experience, so
        // this call has to come before any of them below.
        this.proxy.SetCurrentEquipInfo(EnchantingManager.instance.GetEnchantingTpl(this._equipTplItem.gradeColor), this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp);
        // The selected slot is drawn at full opacity and every other slot at half.
        for (int i = 0; i < this.equips.Count; i++)
        {
            if (this._selectEquipIndex != i)
            {
                this.equips[i].widget.alpha = 0.5f;
            }
            else
            {
                this.equips[i].widget.alpha = 1f;
            }
        }
        // At the template's maximum level, quick enchant and the enchanting area are hidden, the
        // bar is emptied, and the material link is made unclickable.
        if (this._equipEnchantingLevel == EnchantingManager.instance.GetEnchantingTpl(this._equipTplItem.gradeColor).GetMaxEnchantingLevel())
        {
            this.goQuickEnchantParent.SetActive(false);
            this.slider.AddAndPlay(0f, false);
            this.txtCurrentEnchantingLevel.text = string.Empty;
            this.txtNextEnchantingLevel.text = string.Empty;
            this.txtEnchantingProcess.text = OTManager.Get("max_enchanting_level", new string[0]);
            this.txtNotice.text = OTManager.Get("max_enchanting_level", new string[0]);
            this.txtBackPackDes.text = OTManager.Get("max_enchanting_level", new string[0]);
            this.txtBackPackDes.collider.enabled = false;
            this.enchantingParent.SetActive(false);
        }
        else
        {
            // Quick enchant is only offered when the VIP template for the player's VIP level
            // allows it.
            this.goQuickEnchantParent.SetActive(TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].can_quick_enchanting > 0);
            this.txtNotice.text = OTManager.Get("select_material", new string[0]);
            // The denominator is this level's entry in the template's list of needed experience,
            // indexed by the current level.
            this.txtEnchantingProcess.text = this.proxy.GetCurrentLevelExp() + "/" + EnchantingManager.instance.GetEnchantingTpl(this._equipTplItem.gradeColor).GetNeedEnchantingExp()[this._equipEnchantingLevel];
            this.slider.AddAndPlay((float)this.proxy.GetCurrentLevelExp() / (float)EnchantingManager.instance.GetCurrentLevelMaxChantingExp((int)this._equipTplItem.gradeColor, this._equipEnchantingLevel), false);
            this.txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + this._equipEnchantingLevel, new string[0]);
            this.txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (this._equipEnchantingLevel + 1), new string[0]);
            this.txtBackPackDes.text = OTManager.Get("get_material", new string[0]);
            this.txtBackPackDes.collider.enabled = true;
        }
        this.txtCost.text = OTManager.Get("no_material_add", new string[0]);
        // Diamond cost of a quick enchant = remaining experience × diamond price, the same amount
        // _OnQuickEnchantingClick checks.
        this.txtDiamondCost.text = (this.proxy.currentEnchatingEquip.GetAllExp() - this._heroData.equips[this._selectEquipIndex].dynamicData.enchantExp) * this._perExpCostDiamond + string.Empty;
        this._SingleEquipProperty(this._selectEquipIndex);
        this._ShowEquipProperty();
    }

    private void _HideNotice()
    {
        this.goNoticeParent.SetActive(false);
        this.txtNotice.text = string.Empty;
    }

    /// <summary>
    /// Rebuilds the property table of one slot from its equipment template, using keys 3 to 20 with
    /// the localised name and base value of each stat.
    /// </summary>
    private void _SingleEquipProperty(int equipId)
    {
        EquipData equipData = this._heroData.equips[equipId];
        // A new dictionary for each call keeps Dictionary.Add from throwing on keys added by an
        // earlier call.
        this._addSingleEquipProperty = new Dictionary<int,SingleProperty>();
        this._CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), equipData.tpl.strength);
        this._CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), equipData.tpl.intelligence);
        this._CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), equipData.tpl.agility);
        this._CreateSingleEquipProperty(6, HeroManager.OtherAddProperty.maxhealth.ToString(), equipData.tpl.maxhealth);
        this._CreateSingleEquipProperty(7, HeroManager.OtherAddProperty.attack.ToString(), equipData.tpl.attack);
        this._CreateSingleEquipProperty(8, HeroManager.OtherAddProperty.magic.ToString(), equipData.tpl.magic);
        this._CreateSingleEquipProperty(9, HeroManager.OtherAddProperty.defense.ToString(), equipData.tpl.defense);
        this._CreateSingleEquipProperty(10, HeroManager.OtherAddProperty.anti_magic.ToString(), equipData.tpl.antimagic);
        this._CreateSingleEquipProperty(11, HeroManager.OtherAddProperty.phy_crit.ToString(), equipData.tpl.phycrit);
        this._CreateSingleEquipProperty(12, HeroManager.OtherAddProperty.magic_crit.ToString(), equipData.tpl.magiccrit);
        this._CreateSingleEquipProperty(13, HeroManager.OtherAddProperty.hpspeed.ToString(), equipData.tpl.hpspeed);
        this._CreateSingleEquipProperty(14, HeroManager.OtherAddProperty.mpspeed.ToString(), equipData.tpl.mpspeed);
        this._CreateSingleEquipProperty(15, HeroManager.OtherAddProperty.phy_pen.ToString(), equipData.tpl.phypen);
        this._CreateSingleEquipProperty(16, HeroManager.OtherAddProperty.magic_pen.ToString(), equipData.tpl.magicpen);
        this._CreateSingleEquipProperty(17, HeroManager.OtherAddProperty.vampire.ToString(), equipData.tpl.vampire);
        this._CreateSingleEquipProperty(18, HeroManager.OtherAddProperty.cure.ToString(), equipData.tpl.cure);
        this._CreateSingleEquipProperty(19, HeroManager.OtherAddProperty.dodge.ToString(), equipData.tpl.dodge);
        this._CreateSingleEquipProperty(20, HeroManager.OtherAddProperty.energy_cost_dec.ToString(), equipData.tpl.energycostdec);
    }

    /// <summary>
    /// The display name is the localised text for "Hero_" followed by the stat name, for example
    /// "Hero_strength".
    /// </summary>
    private void _CreateSingleEquipProperty(int index, string name, int property)
    {
        SingleProperty singleProperty = new SingleProperty();
        singleProperty.singlePropertyName = OTManager.Get("Hero_" + name, new string[0]);
        singleProperty.singleEquipProperty = property;
        this._addSingleEquipProperty.Add(index, singleProperty);
    }

    private void _ShowEquipProperty()
    {
        this.txtEquipInfo.text = string.Empty;
        // The shared StringBuilder is emptied rather than replaced before the text is built again.
        this._allEquipData.Remove(0, this._allEquipData.Length);
        foreach (int current in this._addSingleEquipProperty.Keys)
        {
            // Stats with a base value of 0 are left out of the text.
            if (this._addSingleEquipProperty[current].singleEquipProperty != 0)
            {
                // At level 0 each line is "name:value" in the description colour; above 0 a bonus
                // in the add colour is appended.
                if (this._equipEnchantingLevel == 0)
                {
                    this._allEquipData.Append(UIUtil.GetColorCode(this.desColor, this._addSingleEquipProperty[current].singlePropertyName + ":"));
                    this._allEquipData.Append(UIUtil.GetColorCode(this.desColor, this._addSingleEquipProperty[current].singleEquipProperty.ToString()) + "\n");
                }
                else
                {
                    this._allEquipData.Append(UIUtil.GetColorCode(this.desColor, this._addSingleEquipProperty[current].singlePropertyName + ":"));
                    this._allEquipData.Append(UIUtil.GetColorCode(this.desColor, this._addSingleEquipProperty[current].singleEquipProperty.ToString()));
                    // The bonus comes from EnchantingManager.GetNearestInt, given the base value
                    // times 100 and popOutTime times the enchanting level.
                    this._allEquipData.Append(UIUtil.GetColorCode(this.addColor, "+" + EnchantingManager.instance.GetNearestInt(this._addSingleEquipProperty[current].singleEquipProperty * 100,popOutTime * this._equipEnchantingLevel).ToString()) + "\n");
                }
            }
        }
        this.txtEquipInfo.text = this._allEquipData.ToString();
    }

    /// <summary>
    /// Spawns a copy of the progress label showing "+experience" that floats up and is destroyed
    /// after one second.
    /// </summary>
    private void _ShowEnchantingExp(string exp)
    {
        // The copy starts slightly above the original and is re-parented and rescaled to match it,
        // so it draws at the same size in the same UI tree.
        UILabel uILabel = UnityEngine.Object.Instantiate(this.txtEnchantingProcess, this.txtEnchantingProcess.transform.position + 0.1f * Vector3.up, this.txtEnchantingProcess.transform.rotation) as UILabel;
        uILabel.transform.parent = this.txtEnchantingProcess.transform.parent;
        uILabel.transform.localScale = this.txtEnchantingProcess.transform.localScale;
        uILabel.alpha = 1f;
        uILabel.color = this._noticeColor;
        uILabel.SetDimensions(uILabel.width, 40);
        uILabel.fontSize = 40;
        uILabel.text = "+" + exp;
        // Tweens over one second to popOutTime above the original label; the Destroy call below
        // uses the same one second, so the copy is removed when the tween ends.
        iTween.MoveTo(uILabel.gameObject, new Vector3(this.txtEnchantingProcess.transform.position.x, this.txtEnchantingProcess.transform.position.y + popOutTime, this.txtEnchantingProcess.transform.position.z), 1f);
        UnityEngine.Object.Destroy(uILabel.gameObject, 1f);
    }

    /// <summary>
    /// Plays the selected material flying from its grid cell to the progress label, using a pooled
    /// object that is destroyed after half a second.
    /// </summary>
    private void _ShowEnchantingMaterial()
    {
        GameObject gameObject = Pool.Get("GUI_SelectMaterial", this.transform, null);
        // The start cell is found by the material's position in _materialList, which works only
        // because the grid was built from that list in the same order.
        gameObject.transform.position = this.phalanx.items[this._materialList.IndexOf(this.proxy.currentSelectMaterial)].transform.position;
        gameObject.transform.localScale = Vector3.one;
        Pool.GetComponent<SelectMaterial>(gameObject).UpdateSelectMaterial(this.proxy.currentSelectMaterial.goodsEntity.icon, this.proxy.currentSelectMaterial.goodsEntity.quality);
        Pool.GetComponent<SelectMaterial>(gameObject).PlayTween(gameObject.transform, this.txtEnchantingProcess.transform);
        // Destroyed after 0.5 seconds, so the flight animation has that long to finish.
        UnityEngine.Object.Destroy(gameObject.gameObject, 0.5f);
    }
}
