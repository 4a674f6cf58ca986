/*
 * Drives one skill row: its icon, level, upgrade cost, an add button and a description popup shown
 * on press. UpdateItem must be called first, because it stores the hero, skill data, slot and
 * unlock flag that every other method reads. Clicks on add are throttled for 0.05 seconds. Each
 * click checks hero level, then coin, then skill points. It then either asks the proxy to update
 * the skill or applies the upgrade locally, which spends coin, raises levels, takes a point and
 * redraws the row.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections;
using Basic.Managers;

public class SkillInfo : MonoBehaviour
{
	/// <summary>
	/// Sprite names for the add button background in its usable and greyed states.
	/// </summary>
	public const string SKILL_ENABLE = "Add_SpellPoint";
	public const string SKILL_UNABLE = "Add_SpellPoint_gray";
	
	private Layout_SkillInfo _mLayout;
	private Layout_SkillInfo _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_SkillInfo>();
			}
			return _mLayout;
		}
	}

	public UILabel name { get { return _layout.name; } }
	public UISprite imgItem { get { return _layout.imgItem; } }
	public UIButton add { get { return _layout.add; } }
	public UILabel txtGold { get { return _layout.txtGold; } }
	public UILabel skilllevel { get { return _layout.skilllevel; } }
	public UISprite imgGold { get { return _layout.imgGold; } }
	public UISprite bgbtn { get { return _layout.bgbtn; } }
	public Transform parent { get { return _layout.parent; } }

	/// <summary>
	/// Skill slot 0 to 3; it selects the SkillPos case and indexes skillLvs and MAX_SKILL_LEVEL.
	/// </summary>
	private int _skillPos;

	HeroData hddata;
	SkillData _data;
	/// <summary>
	/// isGet is the unlock flag from UpdateItem; pos is this row's local position, captured there
	/// and used to place popups.
	/// </summary>
	bool isGet = false;
	Vector3 pos;
	/// <summary>
	/// Set on each accepted click and cleared 0.05 seconds later by a coroutine, so clicks inside
	/// that window are dropped.
	/// </summary>
	bool isAddSkillDealing = false;

	/// <summary>
	/// Chooses between proxy.UpdateSkill and _LocalCalculateUpdateSkill; it starts as true.
	/// </summary>
	bool isLocalCalculateSkill = true;

	public HeroProxy proxy { get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(add).onClick += _OnClickBtnAdd;
		Pool.GetComponent<UIEventListener>(gameObject).onPress += _OnClickBtnOpress;
	}

	private void _OnClickBtnOpress(GameObject go, bool state)
	{
		// The popup is placed 180 units right of the row and gets 0 as its second argument on
		// press and 0.5 on release. For an unlocked skill the detail text is added in an orange
		// colour tag.
		if (state)
		{
			if (isGet)
			{
				ShowControl.Show(_data.desc + "\n[ffa82b]" + _data.detailDesc + "[-]", 0, false, new Vector3(pos.x + 180, pos.y, 0), 1);
			}
			else
			{
				ShowControl.Show(_data.desc, 0, false, new Vector3(pos.x + 180, pos.y, 0), 1);
			}
			return;
		}
		if (isGet)
		{
			ShowControl.Show(_data.desc + "\n[ffa82b]" + _data.detailDesc + "[-]", 0.5f, false, new Vector3(pos.x + 180, pos.y, 0), 1);
		}
		else
		{
			ShowControl.Show(_data.desc, 0.5f, false, new Vector3(pos.x + 180, pos.y, 0), 1);
		}
	}


	private void _OnBtn(params object[] args)
	{
		add.GetComponentInChildren<UISprite>().color = Color.white;
	}

	private IEnumerator _SetAddSkillDealingFalse()
	{
		yield return new WaitForSeconds(0.05f);
		isAddSkillDealing = false;
	}

	public void OnClickBtnAdd()
	{
		_OnClickBtnAdd(add.gameObject);
	}

	private void _OnClickBtnAdd(GameObject go)
	{
		if (isAddSkillDealing)
		{
			return;
		}

		// The button is greyed first. The coin and point failure branches restore it, but the
		// level failure branch leaves it grey.
		bgbtn.spriteName = SKILL_UNABLE;

        isAddSkillDealing = true;
        StartCoroutine(_SetAddSkillDealingFalse());

        // Each failed check calls proxy.UploadPushSkills before returning.
        if (!_CanLvup())
        {
            proxy.UploadPushSkills();
            Basic.Managers.Hint.Show(Basic.Managers.OTManager.Get("Hero_hero_level_no_enough"));
            return;
        }

        // If the coin is short, the price turns red and the coin exchange UI opens.
        if (_CalcSkillUpLvCoin(_skillPos) > PlayerManager.me.playerCoin)
        {
            proxy.UploadPushSkills();
            txtGold.color = Color.red;
            CoinExchangePanel coinExchange = Pool.GetUI<CoinExchangePanel>("GUI_ExchangeCoin");
            bgbtn.spriteName = SKILL_ENABLE;
            return;
        }

        // Points come from the SkillItemPanel on the parent transform; with none left, the
        // buy-skill panel is shown.
        if (parent.GetComponent<SkillItemPanel>().point <= 0)
        {
            proxy.UploadPushSkills();
            bgbtn.spriteName = SKILL_ENABLE;
            Facade.Instance.SendNotification("SHOW_BUY_SKILL_PANEL");
            return;
        }

        if (!isLocalCalculateSkill)
        {
            proxy.UpdateSkill(_skillPos);
        }
        else
        {
            _LocalCalculateUpdateSkill(_skillPos);
        }

        // Shows the price for the new level after the upgrade.
        txtGold.text = _CalcSkillUpLvCoin(_skillPos).ToString();
        
        ShowControl.Show(_data.hurt, new Vector3(pos.x - 200, pos.y, 0), 1, false, Color.yellow, true, 1f);

		Audio.PlayClip("FinishTask");
	}

	/// <summary>
	/// Slots 2 and 3 need the hero level to exceed the skill level plus (90 minus that slot's
	/// maximum). For example, with a maximum of 60, skill level 5 needs a hero level above 35. Any
	/// other slot can never level up.
	/// </summary>
	private bool _CanLvup()
	{
		// 升级：当前英雄等级要大于技能等级 
		switch ((SkillPos)_skillPos)
		{
			case SkillPos.SKILL0:
			case SkillPos.SKILL1:
				return hddata.dynamicData.level > hddata.dynamicData.skillLvs[_skillPos];
			case SkillPos.SKILL2:
			case SkillPos.SKILL3:
				return hddata.dynamicData.level > hddata.dynamicData.skillLvs[_skillPos] + (90 - HeroManager.MAX_SKILL_LEVEL[_skillPos]);
			default:
				return false;
		}
	}
	
	/// <summary>
	/// A null skill is ignored. A null hero keeps the hero stored before, so the first call needs a
	/// hero that is not null.
	/// </summary>
	public void UpdateItem(SkillData date,HeroData hd,bool isOpen,int skillPos)
	{
		if (date != null)
		{
			pos = transform.localPosition;
			if(hd != null)
			{
				hddata = hd;
			}
			_data = date;
			_skillPos = skillPos;
			isGet = isOpen;
			UpdateColor(_CalcSkillUpLvCoin(skillPos), date);
		}
	}


	/// <summary>
	/// Slots 0 and 1 cost 500 per level up to level 40, then 20000 plus 1000 per level above 40, so
	/// level 45 costs 25000. Slot 2 costs 10000 plus 500 per level up to level 10, then 20000 plus
	/// 1000 per level above 10. Slot 3 costs 20000 plus 1000 per level, and any other slot costs 0.
	/// </summary>
	private int _CalcSkillUpLvCoin(int index)
	{
		switch ((SkillPos)index)
		{
			case SkillPos.SKILL0:
			case SkillPos.SKILL1:
				return (hddata.dynamicData.skillLvs[index] > 40) ? (hddata.dynamicData.skillLvs[index] - 40) * 1000 + 20000 : hddata.dynamicData.skillLvs[index] * 500;
			case SkillPos.SKILL2:
				return (hddata.dynamicData.skillLvs[index] > 10) ? (hddata.dynamicData.skillLvs[index] - 10) * 1000 + 20000 : hddata.dynamicData.skillLvs[index] * 500 + 10000;
			case SkillPos.SKILL3:
				return hddata.dynamicData.skillLvs[index] * 1000 + 20000;
			default:
				return 0;
		}
	}

	private void _LocalCalculateUpdateSkill(int skillPos)
	{
		proxy.PushSkill(skillPos, HeroMediator.currentHeroTplID);
		int level = hddata.dynamicData.skillLvs[skillPos];
		_data = hddata.skills[skillPos];
		// The cost is read before the level goes up, so the coin spent matches the price shown for
		// the current level.
		int coinSum = _CalcSkillUpLvCoin(skillPos);
		PlayerManager.instance.player.playerCoin -= coinSum;
		hddata.dynamicData.skillLvs[skillPos]++;
		_data.dynamicData.level++;
		// Both SkillTimeManager point counters go down only while skill.point is not zero.
		if (SkillTimeManager.instance.skill.point != 0)
		{
			SkillTimeManager.instance.skillPoint--;
			SkillTimeManager.instance.skill.point--;
		}
		// Redraws this row, then sends hero and player updates; an open SkillItemPanel listens for
		// the player update and redraws its rows.
		UpdateItem(_data, hddata, isGet, skillPos);
		EventManager.Dispatch(HeroManager.instance, "UPDATE_HERO");
		EventManager.Dispatch(PlayerManager.instance, "UPDATE_PLAYER");

		// Once the points reach zero, proxy.UploadPushSkills is called.
		if (SkillTimeManager.instance.skill.point == 0)
		{
			proxy.UploadPushSkills();
		}
	}

	private void UpdateColor(int goldsum,SkillData date)
	{
		txtGold.text = goldsum.ToString();
		name.text = string.Format("{0}", date.name);
		imgItem.spriteName = date.icon;
		// Unlocked: the level is shown, the price turns red when unaffordable, and the add button
		// is greyed when _CanLvup fails. At the maximum level the button and price are hidden.
		if (isGet)
		{
			skilllevel.text = string.Format("lv.{0}", hddata.dynamicData.skillLvs[_skillPos]);
			if (goldsum > PlayerManager.me.playerCoin)
			{
				txtGold.color = Color.red;
			}
			else
			{
				txtGold.color = Color.white;
			}
			imgItem.color = Color.white;
			if (!_CanLvup())
			{
				add.gameObject.SetActive(true);
				bgbtn.spriteName = SKILL_UNABLE;
				txtGold.gameObject.SetActive(true);
				imgGold.gameObject.SetActive(true);
			}
			else
			{
				add.gameObject.SetActive(true);
				bgbtn.spriteName = SKILL_ENABLE;
				txtGold.gameObject.SetActive(true);
				imgGold.gameObject.SetActive(true);
			} 
			if (hddata.dynamicData.skillLvs[_skillPos] >= HeroManager.MAX_SKILL_LEVEL[_skillPos])
			{
				add.gameObject.SetActive(false);
				imgGold.gameObject.SetActive(false);
				txtGold.gameObject.SetActive(false);
			}
		}
		else
		{
			// Locked: the icon is greyed and the button and price are hidden. Slots above 0 show a
			// localized unlock hint keyed by slot, for example Hero_unlock_skill_2.
			imgItem.color = new Color(0.56f, 0.56f, 0.56f);

			add.gameObject.SetActive(false);
			txtGold.gameObject.SetActive(false);
			imgGold.gameObject.SetActive(false);
			if (_skillPos > 0)
			{
				skilllevel.text = Basic.Managers.OTManager.Get("Hero_unlock_skill_" + _skillPos);
			}
		}
	}

	/// <summary>
	/// Removes the two listeners added in Awake.
	/// </summary>
	void OnDestroy() 
	{
		Pool.GetComponent<UIEventListener>(gameObject).onPress -= _OnClickBtnOpress;
		Pool.GetComponent<UIEventListener>(add).onClick -= _OnClickBtnAdd;
	}
}
