/*
 * Shows one hero equipment slot and decides what its single button does. Init(args) stores the
 * hero id and slot position, then Init() does the work. It compares the equipment grade with the
 * hero grade to pick the current or next template, and uses that template to fill the name,
 * requirement, icon, colour, stats and stars. The same branch sets _hasForged and _hasEquipment.
 * _OnClickConfirmAndForgingBtn reads those two flags to choose between closing the panel,
 * equipping, or opening the real forging panel, each through a PureMVC notification. _Init and
 * _Dispose add and remove the click handlers on the forge button and on Mask.
 */
using UnityEngine;
using Basic.Managers;


/// <summary>
/// 锻造面板，展示锻造属性相关
/// </summary>
public class ForgingPanel : Panel
{
	/// <summary>
	/// Cached layout component, filled on first use by the _layout getter.
	/// </summary>
	Layout_ForgingPanel _mLayout;

	// 英雄等级不够
	string _heroLevelNotEnough;
	/// <summary>
	/// Hint texts loaded in _Init and shown by _OnClickEquip when a requirement fails.
	/// </summary>
	string _heroGradeNotEnough;


	// 面板原来的位置
	private Vector3 _OldVector3;

	//是否锻造过
	bool _hasForged;
	/// <summary>
	/// Set by Init when the equip branch is taken; together with _hasForged it selects the button
	/// action.
	/// </summary>
	bool _hasEquipment;

	int _heroId;
	int _equipmentPos;
	/// <summary>
	/// While true, Init may take the "already forged" branch. The equip branch clears it, and only
	/// Init(args) sets it back to true.
	/// </summary>
	bool _ifNeedTransferLabel = true;


	//--顶部属性标签
	Layout_ForgingPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				// GetComponent runs only while the cache is null, so once the layout is found it
				// is looked up once per panel.
				_mLayout = GetComponent<Layout_ForgingPanel>();
			}
			return _mLayout;
		}
	}

	// 装备名称标签
	public UILabel equipmentNameLable { get { return _layout.equipmentNameLable; } }

	// 装备的属性
	public UILabel equipmentPropertiesLable { get { return _layout.equipmentPropertiesLable; } }

	//装备描述
	public UILabel equipmentDescLable { get { return _layout.equipmentDescLable; } }

	//装备需要的英雄等级
	public UILabel equipmentNeedLevelLable { get { return _layout.equipmentNeedLevelLable; } }

	//装备的图标
	public UISprite equipmentSprite { get { return _layout.equipmentSprite; } }

	public UISprite icon { get { return _layout.icon; } }

	// 装备属性底部背景
	public UISprite propBackground { get { return _layout.propBackground; } }

	// 装备描述的偏移量
	public int descLabelOffset { get { return _layout.descLabelOffset; } }

	// 装备属性的偏移量
	public int propLabelOffset { get { return _layout.propLabelOffset; } }

	public Phalanx stars { get { return _layout.stars; } }

	public UISprite backgroundSprite
	{
		get
		{
			return _layout.backgroundSprite;
		}
	}

	public UIButton forgingBtn
	{
		get
		{
			return _layout.forgingBtn;
		}
	}

	public UILabel forgingBtnLabel
	{
		get
		{
			return _layout.forgingBtnLabel;
		}
	}

	public float width
	{
		get
		{
			// Width of the background sprite, returned as a float.
			return _layout.backgroundSprite.width;
		}
	}

	public int heroId
	{
		get
		{
			return _heroId;
		}
		private set
		{
			_heroId = value;
		}
	}

	public int equipmentPos
	{
		get
		{
			return _equipmentPos;
		}
		private set
		{
			_equipmentPos = value;
		}
	}

	public void Init(object[] args)
	{
		// args[0] is the hero id and args[1] the slot position. Both are unboxed as int, so any
		// other boxed type throws InvalidCastException.
		heroId = (int)args[0];
		equipmentPos = (int)args[1];
		// Reset so that a fresh open can again reach the confirm branch even if an earlier equip
		// branch cleared the flag.
		_ifNeedTransferLabel = true;
		Init();

	}
	
	public void Init()
	{
		EquipData  equipData= HeroManager.instance.GetEquipData(heroId, equipmentPos);
		EquipTplItem tpl;
		int NowHeroGrade = HeroManager.instance.GetHeroByPetid(heroId).dynamicData.grade;
		int equipGrade = HeroManager.instance.GetEquipData(_heroId, equipmentPos).dynamicData.grade;
		int NowHeroLevel = HeroManager.instance.GetHeroByPetid(_heroId).dynamicData.level;
		// Matching grades mean the equipment already fits the hero's grade, so its own template is
		// shown. Otherwise the next template is shown as the target.
		if (equipGrade == NowHeroGrade)
		{
			tpl = equipData.tpl;
		}
		else
		{
			tpl = equipData.nextTpl;
		}
		// Only when the grades differ, the name gets the owned count of the slot's goods in
		// brackets, for example "(2)"; when they match it gets nothing.
		string strEquipGrade = equipGrade == NowHeroGrade ? string.Empty : "(" +
		ItemManager.instance.GetGoodsNum(ItemManager.instance.GetEquipmentGoodsId(heroId, equipmentPos)) +
		")";


		equipmentNameLable.text = tpl.name + strEquipGrade;

		equipmentDescLable.text = tpl.desc;

		// The requirement text is coloured green when the hero level reaches tpl.forginglevel and
		// red otherwise. For example, level 30 against a requirement of 35 gives red.
		string color = NowHeroLevel >= tpl.forginglevel ? "[00FF00]" : "[FF0000]";
		equipmentNeedLevelLable.text = color + OTManager.Get("forging_need_hero_level", new string[] { tpl.forginglevel.ToString() });

		icon.spriteName = tpl.icon.ToString();

		equipmentSprite.color = ItemManager.instance.GetGradeColor(tpl.gradeColor);

		// The property text is built before the background is sized, because the background height
		// depends on the label's height.
		equipmentPropertiesLable.text = ParsePropertiesString(_heroId, _equipmentPos);


		// The background grows with the label. For example, a label 120 high plus an offset of 20
		// gives a height of 140.
		propBackground.height = equipmentPropertiesLable.height + propLabelOffset;
		
		// 装备描述置于属性底部偏移descLabelOffset的位置
		equipmentDescLable.transform.localPosition = new Vector3(equipmentDescLable.transform.localPosition.x,
	propBackground.transform.localPosition.y - propBackground.height - descLabelOffset,
	equipmentDescLable.transform.localPosition.z);

		//标签的木有改变的
		if (NowHeroGrade == equipGrade && _ifNeedTransferLabel)
		{
			// The equipment already matches the hero grade, so the button only confirms and
			// closes.
			_hasForged = true;

			// The star count comes from enchant experience and grade colour. With no experience
			// the stars are hidden.
			if (equipData.dynamicData.enchantExp > 0)
			{
				int starNumber = EnchantingManager.instance.GetEnchantingLevel
					(equipData.dynamicData.enchantExp, tpl.gradeColor);
				stars.gameObject.SetActive(true);
				stars.Reset(starNumber, 1, starNumber);
			}
			else
			{
				stars.gameObject.SetActive(false);
			}

			forgingBtnLabel.text = OTManager.Get("forging_confirm");
		}
		else if (ItemManager.instance.IfHasEquipment(heroId, equipmentPos))
		{
			// The equip branch shows the button. Because it clears _ifNeedTransferLabel, later
			// calls to Init() without args stay out of the confirm branch.
			forgingBtnLabel.text = OTManager.Get("forging_equip");
			forgingBtn.gameObject.SetActive(true);
			_hasEquipment = true;
		    _hasForged = false;
			_ifNeedTransferLabel = false;
		}
		else
		{
			// With neither condition met the button is hidden, and _OnClickForgingBtn is called
			// straight away, so Init itself asks for the real forging panel.
			forgingBtnLabel.text = OTManager.Get("forging_formula");
			forgingBtn.gameObject.SetActive(false);
			_hasForged = false;
			_hasEquipment = false; 

			_OnClickForgingBtn(forgingBtn.gameObject);
		}
	}

	// 移动
	public void Move(float d, Vector3 v)
	{

		// Tweens the panel's position to v over d seconds.
		TweenPosition.Begin(this.gameObject, d, v);
	}

	// 返回
	public void MoveBack()
	{
		// Returns to _OldVector3, which SetCurrentPosition records, over the base panel's
		// popOutTime.
		TweenPosition.Begin(gameObject, popOutTime, _OldVector3);
	}

	protected override void _Init()
	{
		// Runs the base panel setup first, then loads the hint texts, and only then registers the
		// click handlers.
		base._Init();
		_heroLevelNotEnough = OTManager.Get("forging_hero_level_not_enough");
		_heroGradeNotEnough = OTManager.Get("forging_hero_grade_not_enough");
		_RegisterButtonEvents();
	}

	protected override void _Dispose()
	{
		// Removes exactly the handlers that _RegisterButtonEvents added.
		_RemoveButtonEvents();
	}

	//--按钮的事件
	void _OnClickCloseBtn(GameObject go)   //关闭按钮的事件
	{
		Audio.PlayClickClose();

		PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_HIDE_FORGING_PANEL");
	}

	/// <summary>
	/// Public entry point for the same flow a click on the forge button runs.
	/// </summary>
	public void OnClickConfirmAndForgingBtn()
	{
		_OnClickConfirmAndForgingBtn(forgingBtn.gameObject);
	}

	void _OnClickConfirmAndForgingBtn(GameObject go)
	{
		// The checks run in priority order: forged closes, equipment equips, and anything else
		// opens the forging panel.
		if (_hasForged)
		{
			_OnClickCloseBtn(go);
		}
		else if (_hasEquipment)
		{
			_OnClickEquip(go);
		}
		else
		{
			_OnClickForgingBtn(go);
		}
	}

	void _OnClickEquip(GameObject go )
	{
		// The level is checked before the grade, so when both fail only the level hint appears.
		if (!ItemManager.instance.IsForgingLevelEnough(heroId,equipmentPos))
		{
			Log.Debug("request equip!!!");
			Hint.Show(_heroLevelNotEnough);
			return;
		}

		if (!ItemManager.instance.IsForgingGradeEnough(heroId,equipmentPos))
		{
			Hint.Show(_heroGradeNotEnough);
			return;
		}

		// curEquipPos is stored before the notification is sent, and the slot position travels as
		// a byte.
		ItemManager.instance.curEquipPos = equipmentPos;
		PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_EQUIP", new object[] { heroId,(byte)equipmentPos});
	}

	void _OnClickForgingBtn(GameObject go)   //锻造按钮的事件
	{
		Audio.PlayClickOk();
		
		// Sends hero id and slot position as boxed ints to the handler that shows
		// ForgingPanelReal.
		PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL_REAL",new object[] { heroId ,equipmentPos});

	}

	/// <summary>
	/// 获取属性列表
	/// </summary>
	/// <returns></returns>
	string ParsePropertiesString(int heroId,int pos)
	{

		// Repeats Init's template choice, then appends one line for each non-zero stat. For
		// example, strength 10 and attack 5 with no enchanting give two lines separated by "\n".
		EquipData equipData = HeroManager.instance.GetEquipData(heroId, pos);
		EquipTplItem tpl;
		int NowHeroGrade = HeroManager.instance.GetHeroByPetid(heroId).dynamicData.grade;
		int equipGrade = HeroManager.instance.GetEquipData(heroId, equipmentPos).dynamicData.grade;

		if (equipGrade == NowHeroGrade)
		{
			tpl = equipData.tpl;
		}
		else
		{
			tpl = equipData.nextTpl;
		}

		// Holds the enchanting level computed from enchant experience and grade colour, not the
		// hero level. It decides whether _GetExtraString adds a bonus.
		int NowHeroLevel = EnchantingManager.instance.GetEnchantingLevel(HeroManager.instance.GetEquipData(heroId, equipmentPos).dynamicData.enchantExp, tpl.gradeColor);


		string s = string.Empty;
		if (tpl.strength != 0)
		{
			// A newline goes in before every entry except the first, so there is no leading
			// separator. If every stat is zero, the result is empty.
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_strength") + "+" + tpl.strength + _GetExtraString(tpl.strength, NowHeroLevel);
		}

		if (tpl.intelligence != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_intelligence") + "+" + tpl.intelligence + _GetExtraString(tpl.intelligence, NowHeroLevel);
		}

		if (tpl.agility != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_agility") + "+" + tpl.agility + _GetExtraString(tpl.agility, NowHeroLevel);
		}

		if (tpl.maxhealth != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s +=OTManager.Get("Hero_maxhealth") + "+" + tpl.maxhealth + _GetExtraString(tpl.maxhealth, NowHeroLevel);
		}

		if (tpl.maxenergy != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_maxengenergy") + "+" + tpl.maxenergy + _GetExtraString(tpl.maxenergy, NowHeroLevel);
		}


		if (tpl.attack != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_attack") + "+" + tpl.attack + _GetExtraString(tpl.attack, NowHeroLevel);
		}

		if (tpl.magic != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_magic") + "+" + tpl.magic + _GetExtraString(tpl.magic, NowHeroLevel);
		}

		if (tpl.defense != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_defense") + "+" + tpl.defense + _GetExtraString(tpl.defense, NowHeroLevel);
		}

		if (tpl.antimagic != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_anti_magic") + "+" + tpl.antimagic + _GetExtraString(tpl.antimagic, NowHeroLevel);
		}

		if (tpl.phycrit != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_phy_crit") + "+" + tpl.phycrit + _GetExtraString(tpl.phycrit, NowHeroLevel);
		}

		if (tpl.magiccrit != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_magic_crit") + "+" + tpl.magiccrit + _GetExtraString(tpl.magiccrit, NowHeroLevel);
		}

		if (tpl.hpspeed != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_hpspeed") + "+" + tpl.hpspeed + _GetExtraString(tpl.hpspeed, NowHeroLevel);
		}

		if (tpl.mpspeed != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_mpspeed") + "+" + tpl.mpspeed + _GetExtraString(tpl.mpspeed, NowHeroLevel);
		}

		if (tpl.phypen != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_phy_pen") + "+" + tpl.phypen + _GetExtraString(tpl.phypen, NowHeroLevel);
		}

		if (tpl.magicpen != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_magic_pen") + "+" + tpl.magicpen + _GetExtraString(tpl.magicpen, NowHeroLevel);
		}

		if (tpl.vampire != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_vampire") + "+" + tpl.vampire + _GetExtraString(tpl.vampire, NowHeroLevel);
		}

		if (tpl.cure != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			// Cure and energy cost reduction get "%" after both the base value and the bonus.
			s += OTManager.Get("Hero_cure") + "+" + tpl.cure + "%" + _GetExtraString(tpl.cure, NowHeroLevel, "%");
		}

		if (tpl.dodge != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_dodge") + "+" + tpl.dodge + _GetExtraString(tpl.dodge, NowHeroLevel);
		}

		if (tpl.energycostdec != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_energy_cost_dec") + "+" + tpl.energycostdec + "%" + _GetExtraString(tpl.energycostdec, NowHeroLevel, "%");
		}

		if (tpl.attackdistance != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_attack_distance") + "+" + tpl.attackdistance + _GetExtraString(tpl.attackdistance, NowHeroLevel);
		}

		if (tpl.attackspeed != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_attack_speed") + "+" + tpl.attackspeed + _GetExtraString(tpl.attackspeed, NowHeroLevel);
		}

		if (tpl.movespeed != 0)
		{
			s += s == string.Empty ? string.Empty : "\n";
			s += OTManager.Get("Hero_move_speed") + "+" + tpl.movespeed + _GetExtraString(tpl.movespeed, NowHeroLevel);
		}
		// Returns the finished property text.
		return s;
	}

    string _GetExtraString(int originalValue, int enchantingLevel, string extra = "")
    {
        // Zero or negative enchanting levels add nothing, so unenchanted equipment shows only base
        // values.
        if (enchantingLevel <= 0)
        {
            return string.Empty;
        }
        // The bonus is GetNearestInt of the value times 100 and the level times popOutTime,
        // wrapped in a green colour tag that "[-]" closes. For example, a value of 50 passes 5000.
        return "+[00FF00]" + EnchantingManager.instance.GetNearestInt(originalValue * 100, enchantingLevel * popOutTime) + extra + "[-]";
    }

	private void SetCurrentPosition()
	{
		// Records the current local position so that MoveBack can tween back to it.
		_OldVector3 = transform.localPosition;
	}

	void _RegisterButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick += _OnClickConfirmAndForgingBtn;  //锻造按钮注册
        // A click on Mask closes the panel as well.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickCloseBtn;
	}

	void _RemoveButtonEvents()
	{
		// Mirrors _RegisterButtonEvents so the handlers do not stack up across opens.
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick -= _OnClickConfirmAndForgingBtn;
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickCloseBtn;
	}
}
