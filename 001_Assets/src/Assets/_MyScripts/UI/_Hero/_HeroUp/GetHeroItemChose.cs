/*
 * Represents one hero in a scrollable list where the player feeds the experience item chosen in
 * the parent panel to that hero, either one item per tap or repeatedly while the press is held.
 * Awake caches localized notices and hooks press and drag events on the background. Init must run
 * before any press, because it sets the parent, the hero's experience table and the current level
 * and experience. Each item use goes through _AddExpInterval: it checks the level caps and the
 * remaining item count, which is shared through the parent panel, then runs _AddExp on copies and
 * keeps the result only on success. _AddExp drives the progress animation player, whose
 * LevelUpEvent advances the displayed level through _LevelUpHandle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Console = Config.Console;

public class GetHeroItemChose : MonoBehaviour
{
	Layout_GetHeroItemChose _mLayout;

	int                 _index;
	UIScrollView        _scrollView;
	HeroData            _heroData;
	HeroChosePanel      _parent;
	float               _exp;
	int                 _level;
	List<int>           _expList;
	float               _px;
	Vector3             _startsInitPosition;
	int                 _thisUsedNum;
	bool                _isRunning;
	bool                _isDraged;
	bool                _isPressed;
	float               _time;
	ItemGoods           _usingItem;
	/// <summary>
	/// Experience needed to reach the next level. Init replaces it with an entry from _expList,
	/// which holds cumulative totals.
	/// </summary>
	float               _maxExp = 10f;
	string				_maxLevelNotice;
	string              _heroLevelMoreThanPlayerLevel;
	string				_expFullNotice;
	/// <summary>
	/// The _show* fields hold the level shown on screen. They trail _level while the bar animation
	/// catches up and only advance in _LevelUpHandle.
	/// </summary>
	int					_showLevel;
	int					_showExp;
	int					_showMaxExp;
	
	/// <summary>
	/// Set from the bar fill before each AddAndPlay. _LevelUpHandle only counts a level-up when
	/// this is true; otherwise the event just sets it.
	/// </summary>
	bool				_ifLevelUp = false;

	#region Properties

	Layout_GetHeroItemChose _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GetHeroItemChose>();
			}
			return _mLayout;
		}
	}

	public UILabel			name			{ get { return _layout.name; } }
	public UISprite			imgItem			{ get { return _layout.imgItem; } }
	public UILabel			levelLabel		{ get { return _layout.levelLabel; } }
	public GameObject		bg				{ get { return _layout.bg; } }
	public UISprite			selectionSprite { get { return _layout.selectionSprite; } }
	public UILabel			expFullTips		{ get { return _layout.expFullTips; } }
	public GameObject		parent			{ get { return _layout.parent; } }
	public UISprite			propSprite		{ get { return _layout.propSprite; } }
	public UISprite			sliderForegroundSprite { get { return _layout.sliderForegroundSprite; } }
	public GameObject		levelUpEffect	{ get { return _layout.levelUpEffect; } }
	public UILabel			usedNumLabel	{ get { return _layout.usedNumLabel; } }
	public float     		longPressDelay	{ get { return _layout.longPressDelay; } }
	public float     		delay			{ get { return _layout.delay; } }
	public float     		interval		{ get { return _layout.interval; } }
	public ProgressAnimationPlayer player	{ get { return _layout.player; } }
	public Vector3			effectsPos1		{ get { return _layout.effectsPos1; } }
	public Vector3			effectsPos2		{ get { return _layout.effectsPos2; } }
	
	public int index
	{
		get
		{
			return _index;
		}
		set
		{
			_index = value;
		}
	}
	
	int thisUsedNum
	{
		get
		{
			return _thisUsedNum;
		}
		set
		{
			_thisUsedNum = value;
			// Every assignment through this property also refreshes the "×n" label. Init writes
			// the field directly and leaves the label text unchanged.
			usedNumLabel.text = "×" + _thisUsedNum;
		}
	}
	
	public Phalanx stars
	{
		get	{ return _layout.stars; }
	}
	
	#endregion
	
	#region MonoBehaviours

	void Awake()
	{
		_maxLevelNotice = OTManager.Get("Hero_max_level_notice");
		_heroLevelMoreThanPlayerLevel = OTManager.Get("Hero_hero_level_limit");
		_expFullNotice = OTManager.Get("Hero_full_exp_notice");
		// The stars are re-centred in Init on every call, so the original position is saved here
		// as the base.
		_startsInitPosition = stars.transform.localPosition;
		thisUsedNum = 0;
		usedNumLabel.gameObject.SetActive(false);
		levelUpEffect.SetActive(false);
		_scrollView = parent.GetComponent<UIScrollView>();

		Pool.GetComponent<UIEventListener>(bg).onPress += _OnPress;
		Pool.GetComponent<UIEventListener>(bg).onDrag += _OnDrag;
	}
	
	/// <summary>
	/// Applies one use of the current item and stops a long press at the first failed check. Checks
	/// in order: scroll drag, maximum level, the player-level cap with a full bar, above the cap,
	/// and no item or all owned copies used. Only then are level and experience changed.
	/// </summary>
	void _AddExpInterval()
	{
		if (_scrollView.isDragging)
		{
			_isPressed = false;
			return;
		}
		
		if (_level >= _expList.Count)
		{
			Hint.Show(_maxLevelNotice);
			_isPressed = false;
			return;
		}
		
		if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv
			&& _exp >= _maxExp)
		{
			Hint.Show(_heroLevelMoreThanPlayerLevel);
			_isPressed = false;
			return;
		}
		
		if (_level > PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
		{
			Hint.Show(_heroLevelMoreThanPlayerLevel);
			_isPressed = false;
			return;
		}
		
		// The used count is the parent's running total for this session, compared against the
		// owned quantity of the parent's selected item.
		if (_usingItem == null || _GetUsedNum(_heroData.tplID) >= ItemManager.instance.GetGoods(_parent.usingItemId).num)
		{
			Hint.Show(OTManager.Get("goods_had_used", ItemManager.instance.GetGoodsEntity(_parent.usingItemId).goods_name));
			_isPressed = false;
			return;
		}
		
		// _AddExp works on copies, so a rejected attempt leaves the hero's state untouched.
		float newExp = _exp;
		float newMaxExp = _maxExp;
		int newLevel = _level;
		float newPx = _px;
		
		if (_AddExp(_GetExp(_usingItem.goodsId), ref newExp, ref newMaxExp, ref newLevel, ref newPx))
		{
			_exp = newExp;
			_maxExp = newMaxExp;
			_level = newLevel;
			_px = newPx;
			Audio.PlayClip("FinishTask");
			levelUpEffect.SetActive(false);
			// Turning the effect off and then on restarts it even if the previous play has not
			// finished.
			levelUpEffect.SetActive(true);
			_AddUsedNum(_heroData.tplID);
		}
	}

	void _OnDrag(GameObject go, Vector2 g)
	{
		_isDraged = true;
	}

	void _OnPress(GameObject go, bool state)
	{
		// While no press is active, a press event within 0.5 s of the last recorded press time is
		// ignored. _time is reset to 0 on every handled release.
		if (!_isPressed && Time.realtimeSinceStartup - _time < 0.5f)
		{
			return;
		}
		
		_usingItem = ItemManager.instance.GetGoods(_parent.usingItemId);
		_isPressed = state;
		if (state)
		{
			_time = Time.realtimeSinceStartup;
			StartCoroutine(_ExpUp());
		}
		else
		{
			// A release before longPressDelay with no drag counts as a tap: exactly one item is
			// used. A longer hold has already been handled by _ExpUp.
			if (Time.realtimeSinceStartup - _time < longPressDelay && !_isDraged)
			{
				_AddExpInterval();

				if (_thisUsedNum > 0)
				{
					usedNumLabel.gameObject.SetActive(true);
					StartCoroutine(disappearUsedNumLabel());
				}

				_time = 0;
				_isDraged = false;
			}
			else
			{
				_isDraged = false;
				_time = 0;
			}
		}
	}

	/// <summary>
	/// Long-press loop. _isRunning keeps a second coroutine from starting. After longPressDelay it
	/// uses one item every interval until release, a scroll drag, or a failed check clears
	/// _isPressed.
	/// </summary>
	IEnumerator _ExpUp()
	{
		if (!_isRunning)
		{
			_isRunning = true;
			yield return new WaitForSeconds(longPressDelay);
			// Captured after the delay, so the used-count label is scheduled to hide only if the
			// press was still held, that is when the loop actually ran.
			bool isPressedBefore = _isPressed;
			while (_isPressed)
			{
				if(_scrollView.isDragging)
					break;
				
				_AddExpInterval();
				if (_thisUsedNum > 0)
				{
					usedNumLabel.gameObject.SetActive(true);
				}

				yield return new WaitForSeconds(interval);
			}
			_isRunning = false;

			if (isPressedBefore)
			{
				StartCoroutine(disappearUsedNumLabel());
			}
		}
	}

	IEnumerator disappearUsedNumLabel()
	{
		yield return new WaitForSeconds(delay);
		usedNumLabel.gameObject.SetActive(false);
	}
	#endregion
	
	#region Public Functions
	public void Init(HeroChosePanel parent, HeroData heroData)
	{
		// The position is restored before the shift below, so repeated Init calls on a reused item
		// do not add up the offsets.
		stars.transform.localPosition = _startsInitPosition;
		_thisUsedNum = 0;
		if (heroData == null)
		{
			return;
		}
		
		levelUpEffect.SetActive(false);

		_heroData = heroData;
		
		stars.Reset(1, _heroData.dynamicData.star, _heroData.dynamicData.star);
		var width = stars.template.GetComponent<UISprite>().width;
		var position = stars.transform.localPosition;
		// Centres a row of stars by shifting it left by half the extra width. Example: 3 stars of
		// width 30 move left by (3-1)*30/2 = 30.
		stars.transform.localPosition = new Vector3(position.x - (_heroData.dynamicData.star - 1) * width / 2, position.y, position.z);
		string isa_str = string.Empty;
		// Grades are split into three bands, each with a colour tag and a "+n" suffix above the
		// band's base. Example: grade 9 gets the first tag plus "+2"; grade 4 gets the second tag
		// alone; grades below 2 get no suffix.
		if (heroData.dynamicData.grade >= 7)
		{
			isa_str = "[db35ff]" + (heroData.dynamicData.grade - 7 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 7));
		} else if (heroData.dynamicData.grade >= 4)
		{
			isa_str = "[00fcff]" + (heroData.dynamicData.grade - 4 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 4));
		} else if (heroData.dynamicData.grade >= 2)
		{
			isa_str = "[00ff00]" + (heroData.dynamicData.grade - 2 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 2));
		} else
		{
			isa_str = string.Empty;
		}
		name.text = string.Format("[b8fffe]{0}[-]{1}", heroData.name, isa_str);
		var icon = string.Empty;
		switch (_heroData.type)
		{
			case  HeroType.Agility:
				icon = "Agility";
				break;
			case HeroType.Intelligence:
				icon = "Intelligence";
				break;
			case HeroType.Power:
				icon = "Strength";
				break;
			default:
				break;
		}
		propSprite.spriteName = icon;
		
		_parent              = parent;
		_expList             = heroData.experienceLevel;
		_exp                 = heroData.dynamicData.exp;
		_level               = heroData.dynamicData.level;
		// _level is 1-based, so level 1 reads the first cumulative threshold.
		_maxExp              = _expList[_level - 1];
		imgItem.spriteName   = heroData.icon;
		selectionSprite.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(heroData.dynamicData.grade).ToString().PadLeft(2, '0');
		
		// Adding 0 exp with alerts off only computes the bar fraction and fires the initial
		// animation for the stored experience.
		_AddExp(0, ref _exp, ref _maxExp, ref _level, ref _px, false);
		
		_showLevel			 = _level;
		_showExp			 = (int)_exp;
		_showMaxExp			 = (int)_maxExp;

		// Removing the handler before adding it keeps exactly one subscription when Init runs
		// again on the same item.
		player.LevelUpEvent -= _LevelUpHandle;
		player.LevelUpEvent += _LevelUpHandle;
		_ShowExp();
	}
	
	void _ShowExp()
	{
		levelLabel.text = _showLevel.ToString();

		// A level equal to or above the number of table entries counts as full.
		if(_showLevel >= _expList.Count) //满级
		{
			expFullTips.gameObject.SetActive(true);
			expFullTips.text = _expFullNotice;
			sliderForegroundSprite.color = HeroManager.instance.fullExpColor;
		}
		else //未满级
		{
			expFullTips.gameObject.SetActive(false);
			sliderForegroundSprite.color = HeroManager.instance.notFullExpColor;
		}
	}
	
	void _LevelUpHandle()
	{
		if (_ifLevelUp)
		{
			_showLevel++;
			_showMaxExp = _expList[_showLevel - 1];
			_ShowExp();
			Log.Debug(imgItem.transform.localPosition + " , " + imgItem.transform.position);
			var vect = Scene.Instance.uiLayer2D.InverseTransformPoint(imgItem.transform.position);
			// The level-up text is placed 210 units to the right of the hero icon, in the local
			// space of the 2D UI layer.
			ShowControl.Show(OTManager.Get("goods_has_leveled_up"), new Vector3(){x = vect.x + 210, y = vect.y, z = vect.z}, 1, false, Color.green, true, 1.3f);
		}
		else
		{
			_ifLevelUp = true;
		}
	}

	/// <summary>
	/// Adds experience and returns false only when the level is beyond the table. While experience
	/// exceeds the threshold, each pass either stops at the last level (experience set to 0, bar
	/// full), stops at the player's hero cap (experience clamped to the threshold), or levels up
	/// and plays a full bar. The parameters shadow the fields of the same name.
	/// </summary>
	bool _AddExp(int addExp, ref float _exp, ref float _maxExp, ref int _level, ref float px, bool ifShowAlert = true)
	{
		_exp += addExp;
		while (_exp > _maxExp)
		{
			if (_level == _expList.Count)
			{
				addExp = 0;
				_exp = 0;
				px = 1;
				_ifLevelUp = sliderForegroundSprite.fillAmount < 1;
				player.AddAndPlay(px, ifShowAlert);
				return true;
			}

			if (_level > _expList.Count)
			{
				if (ifShowAlert)
					Hint.Show(_maxLevelNotice);
				_isPressed = false;
				return false;
			}

			if (_level >= PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
			{
				if(ifShowAlert)
					Hint.Show(_heroLevelMoreThanPlayerLevel);
				_exp = _maxExp;
				px = Mathf.Max(1, _exp / _maxExp);
				_ifLevelUp = sliderForegroundSprite.fillAmount < 1;
				player.AddAndPlay(px, ifShowAlert);
				_isPressed = false;
				return true;
			}

			px = 1;
			// Reads the next cumulative threshold before incrementing. Example: with table {100,
			// 250, 450}, level 1 and exp 120, the threshold becomes 250 and the level becomes 2.
			_maxExp = _expList[_level++];
			_ifLevelUp = sliderForegroundSprite.fillAmount < 1;
			player.AddAndPlay(px, ifShowAlert);
		}

		// The bar shows progress within the current level only. Continuing the example: span
		// 250-100 = 150, progress 120-100 = 20, fraction about 0.13; level 1 uses the raw values.
		float expMin		= _level == 1 ? _expList[_level - 1] : _expList[_level - 1] - _expList[_level - 2];
		float expCurrent	= _level == 1 ? _exp : _exp - _expList[_level - 2];
		px = Mathf.Min(1, expCurrent / expMin);
		_ifLevelUp = sliderForegroundSprite.fillAmount < 1;
		player.AddAndPlay(px, ifShowAlert);
		return true;
	}
	
	/// <summary>
	/// The id is not used; the parent's total is returned for every hero.
	/// </summary>
	int _GetUsedNum(int id)
	{
		return _parent.usedNum;
	}
	
	void _AddUsedNum(int id)
	{
		_AddUsedNum(id, 1);
	}
	
	/// <summary>
	/// Records usage three ways: per hero template id in the parent's dictionary, in the parent's
	/// total, and in this item's own counter shown on its label.
	/// </summary>
	void _AddUsedNum(int id, int num)
	{
		if (_parent.usedDict.ContainsKey(id))
		{
			_parent.usedDict[id] += num;
		}
		else
		{
			_parent.usedDict.Add(id, num);
		}
		_parent.usedNum += num;
		thisUsedNum += num;
	}
	
	int _GetExp(int id)
	{
		return ItemManager.instance.GetGoodsEntity(id).event_value;
	}
	
	#endregion //Public Functions
	
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(bg).onPress -= _OnPress;
	}
}
