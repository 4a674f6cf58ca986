/*
 * Drives the hero detail panel. Each call to UpdateHeroDetailedInfoItem reloads a HeroData from
 * HeroManager and repaints the six equipment slots, the stars, type, name, power, experience and
 * soul-stone progress. Click handlers registered in Awake either send PureMVC notifications that
 * show or hide other panels, or check grade, equipment, soul stones and coin before calling
 * HeroProxy. Three flags track which of the detail, skill and atlas tabs is open, so a second
 * click on the open tab closes it. Equipment results on protocol 15536 and the advance coroutine
 * play floating stat labels and effects, and the advance coroutine blocks touch input while it
 * runs. UpdateHeroDetailedInfoItem must run before any handler that reads the hero data.
 */
using UnityEngine;
using Basic.Managers;

using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections;

public class HeroDetailedInfoItem : MonoBehaviour
{
	/// <summary>
	/// Set only by UpdateHeroDetailedInfoItem and read by every click handler and coroutine, so
	/// that update must have run first.
	/// </summary>
	private HeroData _heroData;
	
	/// <summary>
	/// Coin cost per evolution step, multiplied by the next star number: evolving from star 2 costs
	/// (2 + 1) * 100000 = 300000 coins.
	/// </summary>
	public const int COSTOFEVOLUTION = 100000;
	
	#region const
	
	/// <summary>
	/// Sprite name put on a tab background while that tab is open.
	/// </summary>
	private const string CHOOSE_SPRITE_NAME = "xinzenganniu2";
	/// <summary>
	/// Sprite name for a tab background that is not open.
	/// </summary>
	private const string NO_CHOOSE_SPRITE_NAME = "xinzenganniu";
	/// <summary>
	/// At this grade the advance button only shows a hint and the advance effect stays hidden.
	/// </summary>
	private const int MAX_GRADE = 10;
	/// <summary>
	/// At this star count evolution is refused and the evolution bar shows full with the max-star
	/// text.
	/// </summary>
	private const int MAX_STAR = 5;
	#endregion
	
	#region origin
	
	/// <summary>
	/// Backing field for _layout, filled on first access.
	/// </summary>
	private Layout_HeroDetailedInfoItem _mLayout;
	
	/// <summary>
	/// Pooled advance/evolution effect created in ShowAdvanceFx and recycled at the end of Show, so
	/// Show expects ShowAdvanceFx to have run first.
	/// </summary>
	private GameObject _goFx;
	
	/// <summary>
	/// Scratch value overwritten for each enabled slot during the update loop.
	/// </summary>
	private int _equipEnchantingLevel;
	
	/// <summary>
	/// Set to true at the start of each update and cleared by any slot whose equipment is not
	/// enabled; gates the advance-button effect.
	/// </summary>
	private bool _canAdvance;
	
	/// <summary>
	/// The slot flash effect currently shown; _StopFx recycles it and clears the field.
	/// </summary>
	private GameObject _equipFX;
	
	private UITexture _texture;

	/// <summary>
	/// Fight power from the previous update, compared with the new value to decide whether to pulse
	/// the power label.
	/// </summary>
	private int _oldPower;

	/// <summary>
	/// Renders the animated hero into the camera target texture that _texture displays.
	/// </summary>
	private HeroAnimationCamera _heroWatcher;

	/// <summary>
	/// Clones of the slot buttons made by Advance, one per slot; Close destroys any that remain.
	/// </summary>
	private GameObject[] btnEquitMentClone = new GameObject[6];

	/// <summary>
	/// Tab flag: true means the next click opens the detail tab, false means it is open and the
	/// next click closes the panels.
	/// </summary>
	private bool _isDetail = true;

	private bool _isSkill = true;

	private bool _isAltas = true;

	/// <summary>
	/// Localized text shown in the evolution bar at max star, loaded once in Awake.
	/// </summary>
	private string _txtMax = string.Empty;

	/// <summary>
	/// Suppresses the power pulse on the first update, when there is no earlier value to compare.
	/// </summary>
	private bool _isFirstChange = true;

	#endregion
	
	#region struct layout
	
	/// <summary>
	/// Looks up the layout component on this GameObject on first use and caches it; every widget
	/// property below forwards to it.
	/// </summary>
	private Layout_HeroDetailedInfoItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_HeroDetailedInfoItem>();
			}
			return _mLayout;
		}
	}
	
	/// <summary>
	/// 星级图
	/// </summary>
	public List<UISprite> pngStartList
	{
		get { return _layout.pngStartList; }
	}

	/// <summary>
	/// 英雄类型
	/// </summary>
	public UISprite pngHeroType
	{
		get { return _layout.pngHeroType; }
	}

	/// <summary>
	/// 英雄名字
	/// </summary>
	public UILabel txtHeroName
	{
		get { return _layout.txtHeroName; }
	}

	/// <summary>
	/// 英雄装备
	/// </summary>
	public List<UIButton> btnEquitMent
	{
		get { return _layout.btnEquitMent; }
	}

	/// <summary>
	/// 英雄装备品阶
	/// </summary>
	public List<UISprite> pngEquitMenGrade
	{
		get { return _layout.pngEquitMenGrade; }
	}

	/// <summary>
	/// 英雄装备状态
	/// </summary>
	public List<UISprite> pngEquitMengState
	{
		get { return _layout.pngEquitMengState; }
	}

	/// <summary>
	/// 英雄装备状态
	/// </summary>
	public List<UILabel> EquitTextState
	{
		get { return _layout.EquitTextState; }
	}

	/// <summary>
	/// 装备星级图
	/// </summary>
	public List<Phalanx> pngEquipStars
	{
		get { return _layout.pngEquipStars; }
	}

	/// <summary>
	/// 英雄战斗力
	/// </summary>
	public UILabel txtFightPower
	{
		get { return _layout.txtFightPower; }
	}

	/// <summary>
	/// 英雄等级
	/// </summary>
	public UILabel txtLevel
	{
		get { return _layout.txtLevel; }
	}

	/// <summary>
	/// 英雄经验
	/// </summary>
	public UILabel txtExperience
	{
		get
		{
			return _layout.txtExperience;
		}
	}

	/// <summary>
	/// 英雄进化经验条
	/// </summary>
	public UISprite pngEvolutionExperience
	{
		get { return _layout.pngEvolutionExperience; }
	}

	/// <summary>
	/// 英雄进化经验文本
	/// </summary>
	public UILabel txtEvolutionPercent
	{
		get { return _layout.txtEvolutionPercent; }
	}

	/// <summary>
	/// 英雄升级按钮
	/// </summary>
	public UIButton btnExperienceUp
	{
		get { return _layout.btnExperienceUp; }
	}

	/// <summary>
	/// 英雄进阶按钮
	/// </summary>
	public UIButton btnAdvance
	{
		get { return _layout.btnAdvance; }
	}

	/// <summary>
	/// 英雄获得英魂石按钮
	/// </summary>
	public UIButton btnGetTheSoulTone
	{
		get { return _layout.btnGetTheSoulTone; }
	}

	/// <summary>
	/// 英雄进化按钮
	/// </summary>
	public UIButton btnEvolution
	{
		get { return _layout.btnEvolution; }
	}

	/// <summary>
	/// 信息页按钮
	/// </summary>
	public UIButton btnDetaild
	{
		get { return _layout.btnDetaild; }
	}

	/// <summary>
	/// 技能按钮
	/// </summary>
	public UIButton btnSkillUp
	{
		get { return _layout.btnSkillUp; }
	}

	/// <summary>
	/// 英雄图鉴按钮
	/// </summary>
	public UIButton btnAltas
	{
		get { return _layout.btnAltas; }
	}

	/// <summary>
	/// 关闭按钮
	/// </summary>
	public UIButton btnClose
	{
		get { return _layout.btnClose; }
	}

	/// <summary>
	/// 信息按钮
	/// </summary>
	public UISprite spDetaildBg
	{
		get { return _layout.spDetaildBg; }
	}

	/// <summary>
	/// 技能按钮
	/// </summary>
	public UISprite spSkillUpBg
	{
		get { return _layout.spSkillUpBg; }
	}

	/// <summary>
	/// 图鉴按钮
	/// </summary>
	public UISprite imgAltasBg
	{
		get { return _layout.imgAltasBg; }
	}

	/// <summary>
	/// 进阶属性加成
	/// </summary>
	public UILabel txtAdvance
	{
		get { return _layout.txtAdvance; }
	}
	
	/// <summary>
	/// 进阶按钮特效
	/// </summary>
	public GameObject goAdvanceFX
	{
		get { return _layout.goAdvanceFX; }
	}
	
	/// <summary>
	/// 进化按钮特效
	/// </summary>
	public GameObject goEvolutionFX
	{
		get { return _layout.goEvolutionFX; }
	}

	/// <summary>
	/// 图片特效
	/// </summary>
	public GameObject goHeroAnimationHeroPos
	{
		get { return _layout.goHeroAnimationHeroPos; }
	}
	
	/// <summary>
	/// 英雄代理
	/// </summary>
	public HeroProxy proxy
	{
		// Fetched from the PureMVC Facade on every access, not cached; the "as" cast yields null
		// if the proxy under that name is not a HeroProxy.
		get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
	}

	/// <summary>
	/// 装备库存足够
	/// </summary>
	public Color canEquip
	{
		get { return _layout.canEquip; }
	}
	
	/// <summary>
	/// 无装备库存
	/// </summary>
	public Color hasEquip
	{
		get { return _layout.hasEquip; }
	}

	/// <summary>
	/// 可锻造装备
	/// </summary>
	public Color canForgin
	{
		get { return _layout.canForgin; }
	}
	
	/// <summary>
	/// 穿上了装备
	/// </summary>
	public Color noEquip
	{
		get { return _layout.noEquip; }
	}

	/// <summary>
	/// 移动时间
	/// </summary>
	public float moveTime
	{
		get { return _layout.moveTime; }
	}
	#endregion

	#region origin

	/// <summary>
	/// 初始化
	/// </summary>
	private void Awake()
	{
		// All three tabs start unselected, matching the flags' initial value of true.
		spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
        _txtMax = OTManager.Get("Hero_max_star");
		// Every slot button shares one handler, which finds its slot with IndexOf on the button
		// list.
		btnEquitMent.ForEach(item =>
		{
			Pool.GetComponent<UIEventListener>(item).onClick += _OnEquitMentClick;
		});
		Pool.GetComponent<UIEventListener>(btnExperienceUp).onClick += _OnExperienceUpClick;
		Pool.GetComponent<UIEventListener>(btnAdvance).onClick += _OnAdvanceClick;
		Pool.GetComponent<UIEventListener>(btnGetTheSoulTone).onClick += _OnGetTheSoulTonesClick;
		Pool.GetComponent<UIEventListener>(btnEvolution).onClick += _OnEvolutionClick;
		Pool.GetComponent<UIEventListener>(btnDetaild).onClick += _OnDetailClick;
		Pool.GetComponent<UIEventListener>(btnSkillUp).onClick += _OnSkillUpClick;
        Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick += _OnHeroClick;
		Pool.GetComponent<UIEventListener>(btnAltas).onClick += _OnClickAltas;
		
		// Server responses for this protocol id go to _OnEquipComplete until OnDestroy removes the
		// listener.
		ProtocolManager.AddListener(15536, _OnEquipComplete);
		
		_canAdvance = true;

		// UpdateHeroDetailedInfoItem needs both the texture and the watcher, which is found on the
		// child named "HeroAnimation" under the texture.
		_texture = goHeroAnimationHeroPos.GetComponent<UITexture>();
		_heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(_texture.gameObject, "HeroAnimation"));
	}

	/// <summary>
	/// 销毁
	/// </summary>
	private void OnDestroy()
	{
		// Removes, one for one, every listener and click handler that Awake added.
		ProtocolManager.RemoveListener(15536, _OnEquipComplete);
		btnEquitMent.ForEach(item =>
		{
			Pool.GetComponent<UIEventListener>(item).onClick -= _OnEquitMentClick;
		});
		Pool.GetComponent<UIEventListener>(btnExperienceUp).onClick -= _OnExperienceUpClick;
		Pool.GetComponent<UIEventListener>(btnAdvance).onClick -= _OnAdvanceClick;
		Pool.GetComponent<UIEventListener>(btnGetTheSoulTone).onClick -= _OnGetTheSoulTonesClick;
		Pool.GetComponent<UIEventListener>(btnEvolution).onClick -= _OnEvolutionClick;
		Pool.GetComponent<UIEventListener>(btnDetaild).onClick -= _OnDetailClick;
		Pool.GetComponent<UIEventListener>(btnSkillUp).onClick -= _OnSkillUpClick;
        Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick -= _OnHeroClick;
		Pool.GetComponent<UIEventListener>(btnAltas).onClick -= _OnClickAltas;

		_texture = null;
	}

	private void OnEnable()
	{
		// Drops any slot flash left over from before the panel was hidden and sets all tabs to
		// "open on next click"; the tab sprites are reset only by ResetMark.
		_StopFx();
		_isDetail = true;
		_isSkill = true;
		_isAltas = true;
	}
	
	private void OnDisable()
	{
		// With the flags false, a click arriving while disabled is treated as closing its tab.
		_isDetail = false;
		_isSkill = false;
		_isAltas = false;
		_StopFx();
	}
	
	#endregion struct
	#region single equip property
	/// <summary>
	/// 单个属性
	/// </summary>
	/// <param name="equipId"></param>
	private void _SingleEquipProperty(int equipId)
	{
		// Collects one slot's stat bonuses under keys 3 to 20 in display order and animates them.
		// For an enabled slot, strength, intelligence and agility add the template values for the
		// hero's current grade index; otherwise only the equipment's own values count. The other
		// stats always come from EquipData alone.
		EquipData singleEquipsPropertyData = _heroData.equips[equipId];
		Dictionary<int, SingleProperty> addSingleEquipProperty = new Dictionary<int, SingleProperty>();
		if (_heroData.equips[equipId].dynamicData.isEnabled)
		{
			EquipTplItem tempEquipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[equipId].baseEquipID[_heroData.dynamicData.gradeIndex]);
			
			_CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), singleEquipsPropertyData.strength + tempEquipTplItem.strength, ref addSingleEquipProperty);
			_CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), singleEquipsPropertyData.intelligence + tempEquipTplItem.intelligence, ref addSingleEquipProperty);
			_CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), singleEquipsPropertyData.agility + tempEquipTplItem.agility, ref addSingleEquipProperty);
		}
		else
		{
			_CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), singleEquipsPropertyData.strength, ref addSingleEquipProperty);
			_CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), singleEquipsPropertyData.intelligence, ref addSingleEquipProperty);
			_CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), singleEquipsPropertyData.agility, ref addSingleEquipProperty);
		}
		
		_CreateSingleEquipProperty(6,  HeroManager.OtherAddProperty.maxhealth.ToString(),     singleEquipsPropertyData.maxHealth, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(7,  HeroManager.OtherAddProperty.attack.ToString(),        singleEquipsPropertyData.attack, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(8,  HeroManager.OtherAddProperty.magic.ToString(),         singleEquipsPropertyData.magic, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(9,  HeroManager.OtherAddProperty.defense.ToString(),       singleEquipsPropertyData.defense, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(10, HeroManager.OtherAddProperty.anti_magic.ToString(),    singleEquipsPropertyData.antiMagic, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(11, HeroManager.OtherAddProperty.phy_crit.ToString(),      singleEquipsPropertyData.phyCrit, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(12, HeroManager.OtherAddProperty.magic_crit.ToString(),    singleEquipsPropertyData.magicCrit, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(13, HeroManager.OtherAddProperty.hpspeed.ToString(),       singleEquipsPropertyData.hpSpeed, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(14, HeroManager.OtherAddProperty.mpspeed.ToString(),       singleEquipsPropertyData.mpSpeed, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(15, HeroManager.OtherAddProperty.phy_pen.ToString(),       singleEquipsPropertyData.phyPen, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(16, HeroManager.OtherAddProperty.magic_pen.ToString(),     singleEquipsPropertyData.magicPen, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(17, HeroManager.OtherAddProperty.vampire.ToString(),       singleEquipsPropertyData.vampire, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(18, HeroManager.OtherAddProperty.cure.ToString(),          singleEquipsPropertyData.cure, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(19, HeroManager.OtherAddProperty.dodge.ToString(),         singleEquipsPropertyData.dodge, ref addSingleEquipProperty);
		_CreateSingleEquipProperty(20, HeroManager.OtherAddProperty.energy_cost_dec.ToString(), singleEquipsPropertyData.energyCostDec, ref addSingleEquipProperty);
		// The labels appear one by one from a coroutine, not all at once.
		StartCoroutine(_SingleEquipLabelShow(addSingleEquipProperty));
	}
	
	/// <summary>
	/// Looks up the display name under the key "Hero_" + name. Dictionary.Add throws on a repeated
	/// index, so each index may be used only once per dictionary.
	/// </summary>
	private void _CreateSingleEquipProperty(int index, string name, int property, ref Dictionary<int, SingleProperty> addSingleEquipProperty)
	{
		SingleProperty singleProperty = new SingleProperty();
		singleProperty.singlePropertyName = OTManager.Get("Hero_" + name);
		singleProperty.singleEquipProperty = property;
		addSingleEquipProperty.Add(index, singleProperty);
	}
	
	/// <summary>
	/// Walks the dictionary in enumeration order and skips zero values with no delay; each non-zero
	/// value spawns a label and then waits 0.4 s. With strength 5, attack 0 and defense 3, two
	/// labels appear 0.4 s apart.
	/// </summary>
	private IEnumerator _SingleEquipLabelShow(Dictionary<int, SingleProperty> singleDictionary)
	{
		foreach (int keys in singleDictionary.Keys)
		{
			if (singleDictionary[keys].singleEquipProperty != 0)
			{
				_PropertyLabelShow(singleDictionary[keys].singlePropertyName, singleDictionary[keys].singleEquipProperty);
				yield return new WaitForSeconds(0.4f);
			}
		}
		yield return new WaitForSeconds(0.15f);
	}
	
	private void _PropertyLabelShow(string name, int property)
	{
		// Uses txtAdvance as a template: the clone takes its position, parent and scale so it
		// appears exactly over it.
		UILabel tempTxtAdvance = Instantiate(txtAdvance, txtAdvance.transform.position, txtAdvance.transform.rotation) as UILabel;
		tempTxtAdvance.transform.parent = txtAdvance.transform.parent;
		tempTxtAdvance.transform.localScale = txtAdvance.transform.localScale;
		tempTxtAdvance.alpha = 1;
		// Shows text such as "Attack+12"; negative values would read "+-12".
		tempTxtAdvance.text = name + "+" + property;
		// Floats the label 0.6 world units upward over 4 s and destroys it after the same 4 s.
		iTween.MoveTo(tempTxtAdvance.gameObject, new Vector3(txtAdvance.transform.position.x, txtAdvance.transform.position.y + 0.6f, txtAdvance.transform.position.z), 4);
		Destroy(tempTxtAdvance.gameObject, 4);
	}
	
	#endregion struct
	#region Equip property complete and single complete animation
	/// <summary>
	/// 强化成功的消息
	/// </summary>
	/// <param name="args"></param>
	private void _OnEquipComplete(params object[] args)
	{
		// args[0] is the result code. Only 0 animates anything; the slot comes from
		// ItemManager.curEquipPos, not from the message.
		int result = (int)args[0];
		if (result == 0)
		{
			_SingleEquipProperty(ItemManager.instance.curEquipPos);
			StartCoroutine(_SingleEquipFlash(ItemManager.instance.curEquipPos));
		}
	}
	/// <summary>
	/// 装备特效
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	private IEnumerator _SingleEquipFlash(int index)
	{
		// Spawns the flash under the slot button and lets ForgingPanelReal.StopFxEvent end it
		// early; otherwise it ends after 1 s.
		_equipFX = Pool.Get("EquipFX", btnEquitMent[index].transform);
		
		ForgingPanelReal.StopFxEvent += new ForgingPanelReal.StopFxHandler(_StopFx);
		yield return new WaitForSeconds(1);
		_StopFx();
	}

	private void _StopFx()
	{
		// Delegate removal matches on target and method, so a new delegate instance still removes
		// the earlier subscription, and removing one that is absent does nothing. With the null
		// check, repeated calls from OnEnable, OnDisable, the coroutine and the event do nothing
		// more.
		ForgingPanelReal.StopFxEvent -= new ForgingPanelReal.StopFxHandler(_StopFx);
		if (_equipFX != null)
		{
			Pool.Recycle(_equipFX);
			_equipFX = null;
		}
	}
	#endregion struct
	
	#region UpdateAllShow
	/// <summary>
	/// 更新现实的内容
	/// </summary>
	public void UpdateHeroDetailedInfoItem(int heroTplID)
	{
		// -1 marks "no previous hero". The 3D model is rebuilt only when the hero changes, so
		// refreshing the same hero keeps its running animation.
		int lastHero = -1;
		if(_heroData!=null)
		{
			lastHero = _heroData.tplID;
		}

		_heroData = HeroManager.instance.GetHeroByPetid(heroTplID);
		_texture.gameObject.SetActive(true);
		// Points the portrait at the render texture the hero camera draws into.
		_texture.mainTexture = _heroWatcher.heroCamera.targetTexture;
		if(lastHero != _heroData.tplID || lastHero == -1)
		{
			_heroWatcher.CreateAnimationHero(heroTplID);   //create animation heros
		}
		_canAdvance = true;
		// Each of the six slots takes its equipment template from baseEquipID at the hero's
		// gradeIndex, so icons and grade colors follow the hero's advance grade.
		for (byte i = 0; i < 6; i++)
		{
			EquipTplItem tempEquipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);
			UIUtil.SetButtonSpriteName(btnEquitMent[i], tempEquipTplItem.icon.ToString());
			// An enabled slot is drawn white with its grade color, plus enchant stars when
			// enchantExp is above zero, at the level EnchantingManager derives from that
			// experience and grade color.
			if (_heroData.equips[i].dynamicData.isEnabled)
			{
				pngEquitMengState[i].gameObject.SetActive(false);
				EquitTextState[i].gameObject.SetActive(false);
				UIUtil.SetButtonColor(btnEquitMent[i], Color.white);
				pngEquitMenGrade[i].color = ItemManager.instance.GetGradeColor(tempEquipTplItem.gradeColor);
				
				_equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp,
				                                                                      tempEquipTplItem.gradeColor);
				
				if (_heroData.equips[i].dynamicData.enchantExp > 0)
				{
					pngEquipStars[i].gameObject.SetActive(true);
					pngEquipStars[i].Reset(_equipEnchantingLevel, 1, _equipEnchantingLevel);
				}
				else
				{
					pngEquipStars[i].gameObject.SetActive(false);
				}
			}
			else
			{
				// A disabled slot is drawn gray with grade 0 color, and its status label takes the
				// first case that holds: equipment owned with enough forging level and grade,
				// owned without them, forging materials enough, or nothing. Any disabled slot
				// blocks the advance effect.
				pngEquipStars[i].gameObject.SetActive(false);
				EquitTextState[i].gameObject.SetActive(true);
				pngEquitMenGrade[i].color = ItemManager.instance.GetGradeColor(0);
				UIUtil.SetButtonColor(btnEquitMent[i], UIUtil.GrayColor);
				if (ItemManager.instance.IfHasEquipment(_heroData.tplID, i))
				{
					if (ItemManager.instance.IsForgingLevelEnough(_heroData.tplID, i) && ItemManager.instance.IsForgingGradeEnough(heroTplID, i))
					{
						EquitTextState[i].text = OTManager.Get("Hero_can_equip");
						EquitTextState[i].color = canEquip;
						
						pngEquitMengState[i].gameObject.SetActive(true);
						pngEquitMengState[i].color = canEquip;
					}
					else
					{
						EquitTextState[i].text = OTManager.Get("Hero_can_not_equip");
						EquitTextState[i].color = hasEquip;
						
						pngEquitMengState[i].gameObject.SetActive(true);
						pngEquitMengState[i].color = hasEquip;
					}
				}
				else if (ItemManager.instance.IsForgingMaterialsEnough(_heroData.tplID, i))
				{
					EquitTextState[i].text = OTManager.Get("Hero_can_forgin");
					EquitTextState[i].color = canForgin;
					pngEquitMengState[i].color = canForgin;
				}
				else
				{
					EquitTextState[i].text = OTManager.Get("Hero_no_equip");
					EquitTextState[i].color = noEquip;
					pngEquitMengState[i].gameObject.SetActive(false);
					pngEquitMengState[i].color = noEquip;
				}
				
				_canAdvance = false;
			}
		}
		// The advance effect shows only when all six slots are enabled and the grade is below
		// MAX_GRADE.
		if (_canAdvance && _heroData.dynamicData.grade < MAX_GRADE)
		{
			goAdvanceFX.GetComponent<UISprite>().enabled = true;
			goAdvanceFX.animation.Play();
		}
		else
		{
			goAdvanceFX.GetComponent<UISprite>().enabled = false;
		}

		for (int i = 0; i < pngStartList.Count; ++i)
		{
			// The first star entries are full: star 3 with five sprites gives three full and two
			// empty.
			pngStartList[i].spriteName = i < _heroData.dynamicData.star ? "StarFull" : "StarEmpty";
		}

		// Hero types other than these three leave the previous type sprite in place.
		switch (_heroData.type)
		{
		case HeroType.Agility:
			pngHeroType.spriteName = "Agility";
			break;
		case HeroType.Intelligence:
			pngHeroType.spriteName = "Intelligence";
			break;
		case HeroType.Strength:
			pngHeroType.spriteName = "Strength";
			break;
		}
		
		int grade = _heroData.dynamicData.grade;
		string gradeText = HeroManager.instance.ShowGradeTxtByLevel(grade);
		txtHeroName.text = _heroData.name + gradeText;
		
		txtFightPower.text = _heroData.power.ToString();

		// The power label pulses only when power changed since the previous update; the first
		// update just records the value.
		if (!_isFirstChange && _oldPower != _heroData.power)
		{
            this._PlayFightPowerAnimation();
		}
		_isFirstChange = false;
		_oldPower = _heroData.power;

		txtLevel.text = _heroData.dynamicData.level.ToString();
		// At level 90 the full-experience notice replaces the counter.
		if (_heroData.dynamicData.level == 90)
		{
			txtExperience.text = OTManager.Get("Hero_full_exp_notice");
		}
		else
		{
			// experienceLevel holds cumulative thresholds, so the span for the current level is
			// threshold[level-1] minus threshold[level-2], or 0 at level 1. With thresholds [100,
			// 250] at level 2 the span is 250 - 100 = 150 and the text reads
			// "experienceForShow/150".
			int experience = _heroData.experienceLevel[_heroData.dynamicData.level - 1] - (_heroData.dynamicData.level == 1 ? 0 : _heroData.experienceLevel[_heroData.dynamicData.level - 2]);
			txtExperience.text = _heroData.experienceForShow + "/" + experience.ToString();
		}
		if (_heroData.dynamicData.star == MAX_STAR)
		{
			pngEvolutionExperience.fillAmount = 1;
			txtEvolutionPercent.text = _txtMax;
		}
		else
		{
			// Fill is owned stones divided by the stones needed for the next star: 30 owned of 60
			// gives 0.5. needSoulStone is indexed by the current star, so it needs an entry for
			// every star below MAX_STAR.
			pngEvolutionExperience.fillAmount = (float)ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) / (float)_heroData.needSoulStone[_heroData.dynamicData.star];
			txtEvolutionPercent.text = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + "/" + _heroData.needSoulStone[_heroData.dynamicData.star];
		}
		// Same test as _OnEvolutionClick and ShowAdvanceFx: below max star and enough soul stones.
		if (_heroData.dynamicData.star < MAX_STAR && 
		    ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
		{
			goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = true;
			goEvolutionFX.animation.Play();
		}
		else
		{
			goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = false;
		}
	}

	private void _OnHeroClick(GameObject go)
	{
		// The collider stays off while the random animation plays. Its return value is used as the
		// Invoke delay in seconds before clicks are allowed again, so clicks cannot stack
		// animations.
		goHeroAnimationHeroPos.collider.enabled = false;
		Invoke("_SetAnimationClickEnable", _heroWatcher.PlayRandAnimation());
	}

	private void _SetAnimationClickEnable()
	{
		goHeroAnimationHeroPos.collider.enabled = true;
	}

	#endregion struct
	#region button event handler
	
	/// <summary>
	/// Entry point by slot index, for callers without a button object.
	/// </summary>
	public void OnEquipMentClick(int index)
	{
		_OnEquitMentClick(btnEquitMent[index].gameObject);
	}
	
	private void _OnEquitMentClick(GameObject go)
	{
		Audio.PlayClip("EquipItem");
		// The slot index comes from the button's position in btnEquitMent; a GameObject without a
		// UIButton from that list gives -1.
		object[] info = { _heroData.tplID, btnEquitMent.IndexOf(go.GetComponent<UIButton>())};
		Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL", info);
	}
	
	/// <summary>
	/// 英雄升级按钮点击
	/// </summary>
	/// <param name="go"></param>
	private void _OnExperienceUpClick(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_HERO_UPEXPERIENCE_PANEL", _heroData.tplID);
	}
	
	/// <summary>
	/// 英雄进阶点击按钮
	/// </summary>
	public void OnAdvanceClick()
	{
		_OnAdvanceClick(btnAdvance.gameObject);
	}
	
	private void _OnAdvanceClick(GameObject go)
	{
		// Advance is refused at MAX_GRADE and also when any of the six equipments has a grade
		// below the hero's. The effect in UpdateHeroDetailedInfoItem instead checks that the slots
		// are enabled.
		if (_heroData.dynamicData.grade == MAX_GRADE)
		{
			Hint.Show(OTManager.Get("Hero_max_advance_limit"));
			return;
		}
		bool canAdvance = true;
		for (int i = 0; i < 6; i++)
		{
			if (_heroData.equips[i].dynamicData.grade < _heroData.dynamicData.grade)
			{
				canAdvance = false;
				break;
			}
		}
		if (canAdvance)
		{
			Audio.PlayClickOk();
			StartCoroutine(Advance());
		}
		else
		{
			Hint.Show(OTManager.Get("Hero_advance_limit"));
		}
	}
	
	/// <summary>
	/// 英雄获得英魂石按钮
	/// </summary>
	/// <param name="go"></param>
	private void _OnGetTheSoulTonesClick(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_HERO_SOULSTONE_SOURCE", new object[] {_heroData.tplID, true});
	}
	
	/// <summary>
	/// 英雄进化按钮点击
	/// </summary>
	/// <param name="go"></param>
	private void _OnEvolutionClick(GameObject go)
	{
		// Evolution needs a star below MAX_STAR and enough soul stones, then a confirm dialog with
		// the cost. Coin is checked only when the player confirms, against (star + 1) *
		// COSTOFEVOLUTION at that moment; too little coin opens the not-enough-money alert instead
		// of ApplyEvolution.
		if (_heroData.dynamicData.star == MAX_STAR)
		{
			Hint.Show(OTManager.Get("Hero_max_star"));
			return;
		}
		if (ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
		{
			Audio.PlayClickOk();
			Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(
                OTManager.Get("Hero_evolution_limit", ((_heroData.dynamicData.star + 1) * COSTOFEVOLUTION).ToString()), 
				() => {
					if (PlayerManager.me.playerCoin >= (_heroData.dynamicData.star + 1) * COSTOFEVOLUTION)
					{
						proxy.ApplyEvolution(_heroData.tplID);
					}
					else
					{
						Pool.GetUI<Alert>("GUI_Alert").ShowMoneyNotEnough(string.Empty);
					}
				},
				null);
		}
		else
		{
			Hint.Show(OTManager.Get("Hero_soulstone_limit"));
		}
	}
	
	#region Open Altas

	/// <summary>
	/// 信息按钮点击事件
	/// </summary>
	/// <param name="go"></param>
	private void _OnDetailClick(GameObject go)
	{
		Audio.PlayClickOk();
		// Opening the detail tab hides the skill and atlas panels and marks them "open on next
		// click". Closing sends hide for all three panels but resets only this tab's flag and
		// sprite.
		if (_isDetail)
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_ONE_HERO_DETAIL_PANEL", _heroData.tplID);
			_isSkill = true;
			_isDetail = false;
			_isAltas = true;
			spDetaildBg.spriteName = CHOOSE_SPRITE_NAME;
			spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			_isDetail = true;
			spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		}
	}
	
	/// <summary>
	/// 图鉴点击事件
	/// </summary>
	/// <param name="go"></param>
	private void _OnShowHeroAltasClick(GameObject go)
	{
		// Only sends the show notification; it leaves the tab flags, sprites and sounds unchanged.
		Facade.Instance.SendNotification("SHOW_HERO_ALTAS_PANEL");
	}
	
	/// <summary>
	/// Entry point that runs the atlas button handler without a click.
	/// </summary>
	public void OnClickAltas()
	{
		_OnClickAltas(btnAltas.gameObject);
	}
	
	private void _OnClickAltas(GameObject go)
	{
		Audio.PlayClickOk();
		// Same toggle as the detail tab: opening hides the other two panels and selects this
		// sprite, and closing hides all three.
		if (_isAltas)
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("SHOW_HERO_ALTAS_PANEL");
			_isAltas = false;
			_isSkill = true;
			_isDetail = true;
			spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			imgAltasBg.spriteName = CHOOSE_SPRITE_NAME;
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			_isAltas = true;
			imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		}
		}

	/// <summary>
	/// 技能升级点击事件
	/// </summary>
	/// <param name="go"></param>
	public void OnSkillUpClick()
	{
		_OnSkillUpClick(btnSkillUp.gameObject);
	}
	
	private void _OnSkillUpClick(GameObject go)
	{
		Audio.PlayClickOk();
		// Same toggle again, and the skill panel receives the hero template id when shown.
		if (_isSkill)
		{
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_HERO_SKILL_PANEL", _heroData.tplID);
			_isDetail = true;
			_isSkill = false;
			_isAltas = true;
			spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			spSkillUpBg.spriteName = CHOOSE_SPRITE_NAME;
			imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			_isSkill = true;
			spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		}
	}
	#endregion
	
	public void Close()
	{
		// Advance sets each array entry to null after scheduling its destroy, so only clones from
		// an Advance that did not reach that step are still here.
		foreach(GameObject go in btnEquitMentClone)
		{
			if(go != null)
			{
				Destroy(go);
			}
		}
	}

	#endregion
	
	/// <summary>
	/// 选中标红
	/// </summary>
	public void ResetMark()
	{
		// Returns every tab to unselected, flags and sprites both, without sending any hide
		// notification.
		_isDetail = true;
		_isSkill = true;
		_isAltas = true;
		spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
	}
	
	public void ShowAdvanceFx(int id, byte type)
	{
		// The effect sits at the centre of the hero portrait.
		_goFx = Pool.Get("FX_Advanced", goHeroAnimationHeroPos.transform);
		_goFx.transform.localPosition = Vector3.zero;
		
		// Type 1 plays the advance sound. Type 2 plays the evolution sound and re-evaluates the
		// evolution effect, because the star count has just changed. Other types show only the
		// effect.
		if (type == 1)
		{
			Audio.PlayClip("Advance");
		}
		else if (type == 2)
		{
			Audio.PlayClip("Evolution");
			if (_heroData.dynamicData.star < MAX_STAR && 
			    ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
			{
				goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = true;
				goEvolutionFX.animation.Play();
			}
			else
			{
				goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = false;
			}
		}
	}
	
	public IEnumerator Show(int id, byte type, bool isShow = false)
	{
		// Touch stays blocked for the 3 s wait before the success panel opens.
		UICamera.disableTouch = true;
		yield return new WaitForSeconds(3);
		if (type == 1)
		{
			Pool.GetUI<AdvanceSuccessPanel>("GUI_AdvanceSuccessPanel").UpdateAdvanceSuccessPanel(HeroManager.instance.GetHeroByPetid(id));
			// The rank-way tutorial starts after an advance only if it has not been passed, the
			// grade is still below MAX_GRADE and the hero's tplID is 10009.
			if (!GuideModule.IsToturialPassed(ToturialType.Hero_Rank_Way) && 
                _heroData.dynamicData.grade < MAX_GRADE && 
                _heroData.dynamicData.tplID == 10009)
			{
				Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Hero_Rank_Way, 0 });
			}
		}
		else if (type == 2)
		{
			Pool.GetUI<EvolutionSuccessPanel>("GUI_EvolutionSuccessPanel").UpdateEvolutionSuccessPanel(HeroManager.instance.GetHeroByPetid(id));
		}
		// Recycles the effect ShowAdvanceFx created, then restores touch.
		Pool.Recycle(_goFx);
		UICamera.disableTouch = false;
	}

	private void _PlayFightPowerAnimation()
	{
		// Adds a tween growing the label to 1.3x in x and y over 0.4 s in PingPong style.
		// Destroying the tween after twice the duration (0.8 s) leaves one grow-and-shrink cycle.
		TweenScale tp = txtFightPower.gameObject.AddComponent<TweenScale>();
		tp.to = new Vector3 { x = 1.3f, y = 1.3f, z = 1.0f };
		tp.duration = 0.4f;
		tp.style = UITweener.Style.PingPong;
		Destroy(tp, 2 * tp.duration);
	}

	private IEnumerator Advance()
	{
		// Touch is blocked while the clones are set up and launched.
		UICamera.disableTouch = true;
		for (int i = 0; i < btnEquitMent.Count; i++)
		{
			// Each slot button is cloned from the pool at its own position, parent and scale.
			btnEquitMentClone[i] = Pool.Get(btnEquitMent[i].gameObject, btnEquitMent[i].transform.position, btnEquitMent[i].transform.rotation);
			btnEquitMentClone[i].transform.parent = btnEquitMent[i].transform.parent;
			btnEquitMentClone[i].transform.localScale = btnEquitMent[i].transform.localScale;
			UISprite[] uisp = btnEquitMentClone[i].GetComponentsInChildren<UISprite>();
			foreach(var sp in uisp)
			{
				// Depth 15 on every child sprite draws the clones above the panel.
				sp.depth = 15;
			}
		}
		// The label coroutine runs alongside and is the step that calls ApplyAdvance.
		StartCoroutine(AdvanceLableShow());
		for (int i = 0; i < btnEquitMentClone.Length; i++)
		{
			// Each clone flies to the portrait and scales to one over moveTime and is destroyed at
			// moveTime, with launches 0.1 s apart.
			iTween.MoveTo(btnEquitMentClone[i], goHeroAnimationHeroPos.transform.position, moveTime);
			iTween.ScaleTo(btnEquitMentClone[i], Vector3.one, moveTime);
			Destroy(btnEquitMentClone[i], moveTime);
			btnEquitMentClone[i] = null;
			yield return new WaitForSeconds(0.1f);
		}
		// Touch comes back once the last clone has been launched, not when it arrives.
		UICamera.disableTouch = false;
	}
	
	private IEnumerator AdvanceLableShow()
	{
		// Property data is read from HeroManager before ApplyAdvance is sent, and the advance
		// effect is hidden at once.
		Dictionary<int, AllProperty> _addEquipsProperty = HeroManager.instance.GetHeroAllPropertyData(_heroData);
		proxy.ApplyAdvance(_heroData.tplID);
		Facade.Instance.SendNotification("UPDATE_SKILL_CONTENT");
		goAdvanceFX.GetComponent<UISprite>().enabled = false;
		
		foreach (int keys in _addEquipsProperty.Keys)
		{
			// Entries with zero equipsProperty are skipped. Each other entry spawns a floating
			// label, 0.4 s apart.
			if (_addEquipsProperty[keys].equipsProperty != 0)
			{
				_PropertyLabelShow(_addEquipsProperty[keys].heroPropertyName, _addEquipsProperty[keys].equipsProperty);
				yield return new WaitForSeconds(0.4f);
			}
		}
		yield return new WaitForSeconds(0.1f);
	}
}
