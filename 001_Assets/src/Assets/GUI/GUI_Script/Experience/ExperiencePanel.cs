/*
 * Lets the player feed three kinds of experience item to one hero and shows the hero's level and
 * experience bar as it changes. UpdateExprience looks up the hero and fills the header, and it
 * must run before _Inited, which reads that hero data to load the experience table and item stock
 * and to hook the slot and close buttons. A tap or a held press on a slot goes through _OnPress
 * and the _ExpUp coroutine into _AddExpInterval. That method checks the level caps and stock, then
 * runs _AddExp on copies of the state and commits them on success. The progress player's
 * LevelUpEvent drives _LevelUpHandle, which advances the shown level. Item use is only tallied
 * here and is sent as "use_goods" notifications when the panel is closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Basic.Managers;
using PureMVC.Patterns;

public class ExperiencePanel : Panel
{
    private Layout_ExperiencePanel _mLayout;

    /// <summary>
    /// Stock shown on each slot's label, indexed like id; lowered by one for each item used.
    /// </summary>
    private List<int> sumtext = new List<int> { 0, 0, 0 };
    private int power;
    private int maxPower = 100;
    private float _maxWidth;
    private bool displayDealing;

    public UISprite _powSlider
    {
        get { return _layout._powSlider; }
    }

    public List<GameObject> goods
    {
        get { return (_layout.goods); }
    }

    public UILabel name
    {
        get { return (_layout.name); }
    }

    public UILabel level
    {
        get { return (_layout.level); }
    }

    public UILabel expFull
    {
        get { return (_layout.expFull); }
    }

    public UISprite icon
    {
        get { return (_layout.icon); }
    }

    public UISprite heroKind
    {
        get { return (_layout.heroKind); }
    }

    public UISprite select
    {
        get { return (_layout.select); }
    }

    public UIButton close
    {
        get { return (_layout.close); }
    }

    public Phalanx stars
    {
        get { return (_layout.stars); }
    }

    public List<UISprite> icons
    {
        get { return (_layout.icons); }
    }

    public List<UISprite> bgicons
    {
        get { return (_layout.bgicons); }
    }

    /// <summary>
    /// Looks up the layout component on first access and caches it in _mLayout.
    /// </summary>
    private Layout_ExperiencePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExperiencePanel>();
            }
            return _mLayout;
        }
    }

    private HeroData data;
    private List<ItemGoods> list;
    /// <summary>
    /// Item id for each goods slot; index i lines up with goods, icons, bgicons, sumtext and sum.
    /// </summary>
    private List<int> id = new List<int> { 71, 72, 73 };
    private string fullExpNotice;
    private Vector3 pos;
    /// <summary>
    /// Number of each slot's item used while the panel is open, reported in OnClickgClose.
    /// </summary>
    private List<int> sum = new List<int> { 0, 0, 0 };
    private bool State;
    /// <summary>
    /// Cumulative experience totals: entry L-1 is the total at which level L ends, so a level's
    /// span is the difference of two neighbouring entries.
    /// </summary>
    private List<int> _expList;
    private int _level;
    private float _px;

    private bool _isPressed = false;

    /// <summary>按下标识 </summary>
    public bool isPressed
    {
        get { return _isPressed; }
    }
    /// <summary>长按的延时</summary>
    public float longPressDelay
    {
        get { return _layout.longPressDelay; }
    }
    /// <summary> 长按的间隔时间 </summary>
    public float interval
    {
        get { return _layout.interval; }
    }
    private float _time;
    private bool _ifLevelUp;

    protected override void _PreStart()
    {
        this.level.text = string.Empty;
    }

    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }
    /// <summary>特效对象 </summary>
    public GameObject specialEffects
    {
        get { return _layout.specialEffects; }
    }
    /// <summary>气泡效果 </summary>
    public ProgressAnimationPlayer progressPlayer
    {
        get { return _layout.progressPlayer; }
    }
    /// <summary>渐变的Sprite </summary>
    public UISprite sliderForegroundSprite
    {
        get { return _layout.sliderForegroundSprite; }
    }
    /// <summary>品阶等级英文 </summary>
    public UILabel txtGradeLevel
    {
        get { return _layout.txtGradeLevel; }
    }

    protected override void _Inited()
    {
        _expList = data.experienceLevel;
        _level = data.dynamicData.level;
        // Runs with zero added exp and alerts off on the current field values; power and maxPower
        // are reloaded from the hero right after.
        _AddExp(0, ref power, ref maxPower, ref _level, ref _px, false);

        // From here power is the hero's cumulative exp and maxPower is the cumulative threshold of
        // its current level, which is the form _AddExp compares.
        power = data.dynamicData.exp;
        maxPower = _expList[_level - 1];
        fullExpNotice = OTManager.Get("Hero_full_exp_notice");

        for (int i = 0; i < goods.Count; i++)
        {
            // Empty slots are greyed and show "0"; _AddExpInterval reads this label to refuse
            // further use.
            if (ItemManager.instance.GetGoodsNum(id[i]) > 0)
            {
                sumtext[i] = (int)ItemManager.instance.GetGoods(id[i]).num;
                goods[i].GetComponentInChildren<UILabel>().text = (sumtext[i]).ToString();
            }
            else
            {
                goods[i].GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
                goods[i].GetComponentInChildren<UILabel>().text = "0";
            }
            icons[i].spriteName = ItemManager.instance.GetGoodsEntity(id[i]).icon;
            bgicons[i].spriteName = "BG01";
            bgicons[i].color = ItemManager.instance.GetGradeColor(ItemManager.instance.GetGoodsEntity(id[i]).quality);

            // All slots share one handler, which tells them apart by the GameObject passed in.
            Pool.GetComponent<UIEventListener>(goods[i]).onPress += _OnPress;
        }

        Pool.GetComponent<UIEventListener>(close.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickgClose);

        // _oldLV is the level on the label, advanced by level-up animation events rather than by
        // _level, so the label follows the bar.
        _oldLV = data.dynamicData.level;
        level.text = data.dynamicData.level.ToString();
        progressPlayer.LevelUpEvent += _LevelUpHandle;
        // A level at or past the table's end counts as full: show the notice and the full colour.
        if (_level >= _expList.Count)
        {
            expFull.gameObject.SetActive(true);
            expFull.text = fullExpNotice;
            _powSlider.color = HeroManager.instance.fullExpColor;
        }
        else
        {
            expFull.gameObject.SetActive(false);
            _powSlider.color = HeroManager.instance.notFullExpColor;
        }
        // Saved so the floating level-up text in _LevelUpHandle is placed relative to the level
        // label.
        pos = level.transform.localPosition;
        _ShowProgress(_level, power, false);
        specialEffects.SetActive(false);
    }

    private void _OnPress(GameObject go, bool state)
    {
        // Drops the event when no press is active and the last press began under 0.5 s ago; for
        // example, a release that comes after _AddExpInterval has already cleared _isPressed
        // within that window is ignored and _time is kept.
        if (_isPressed == false && Time.realtimeSinceStartup - _time < 0.5f)
            return;
        _isPressed = state;
        if (state)
        {
            _time = Time.realtimeSinceStartup;
            StartCoroutine(_ExpUp(go));
        }
        else
        {
            // A release before longPressDelay counts as a tap and uses one item. When the waiting
            // coroutine wakes it finds _isPressed false and adds nothing more.
            if (Time.realtimeSinceStartup - _time < longPressDelay)
            {
                _AddExpInterval(go);
                _time = 0f;
            }
            else
            {
                _time = 0f;
            }
        }
    }

    /// <summary> 长按 </summary>
    private IEnumerator _ExpUp(GameObject go)
    {
        // _isRunning keeps a second loop from stacking. A press made while one loop is still
        // waiting starts no new loop, and the running one keeps the slot it began with.
        if (!_isRunning)
        {
            _isRunning = true;
            yield return new WaitForSeconds(longPressDelay);
            while (_isPressed)
            {
                _AddExpInterval(go);
                yield return new WaitForSeconds(interval);
            }
            _isRunning = false;
        }
    }

    private void _AddExpInterval(GameObject go)
    {
        // Slot index of the pressed button, used to pick the item id and the counters.
        int _index = goods.FindIndex((GameObject btn) => { return btn.gameObject == go; });
        UILabel textLabel = go.GetComponentInChildren<UILabel>();

        // Hero is at the end of the experience table: no item can be used.
        if (_level >= _expList.Count)
        {
            Hint.Show(OTManager.Get("Hero_max_level_notice"));
            _isPressed = false;
            return;
        }

        // At the player's hero level cap with a full bar, more exp would be wasted, so the press
        // stops.
        if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv && power >= maxPower)
        {
            Hint.Show(OTManager.Get("Hero_hero_level_limit"));
            _isPressed = false;
            return;
        }

        if (_level > PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
        {
            Hint.Show(OTManager.Get("Hero_hero_level_limit"));
            _isPressed = false;
            return;
        }

        // Stock comes from the slot label, which already counts down items used in this session.
        if (int.Parse(textLabel.text) <= 0)
        {
            Hint.Show(OTManager.Get("Hero_no_expence_potion"));
            go.GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
            _isPressed = false;
            return;
        }

        // _AddExp works on copies so a refused use leaves level, exp and bar unchanged; only
        // success commits them and counts one item.
        int _tempPower = power;
        int _tempMaxPower = maxPower;
        int _tempLevel = _level;
        float _tempPX = _px;
        if (_AddExp(ItemManager.instance.GetGoodsEntity(id[_index]).event_value, ref _tempPower, ref _tempMaxPower, ref _tempLevel, ref _tempPX))
        {
            power = _tempPower;
            maxPower = _tempMaxPower;
            _level = _tempLevel;
            _px = _tempPX;
            sum[_index]++;
            textLabel.text = (--sumtext[_index]).ToString();
        }
    }

    /// <summary>
    /// 根据传入的 物品 ， HeroData 去得到最终等级，经验，进度条
    /// </summary>
    /// <param name="addExp">一个物品给的经验</param>
    /// <param name="_exp">初始化之后的 _exp,</param>
    /// <param name="_maxExp">初始化之后的 _maxExp</param>
    /// <param name="_level">初始化之后的 _level</param>
    /// <param name="px">进度条</param>
    private bool _AddExp(int addExp, ref int _exp, ref int _maxExp, ref int _level, ref float px, bool ifShowAlert = true)
    {
        // Each pass of the loop crosses one level boundary. Example: table {100,250,450}, level 1,
        // exp 90 plus 200 gives 290. Threshold becomes 250 at level 2, then 450 at level 3, and
        // the loop stops; _ShowProgress then draws (290-250)/(450-250)=0.2. Exp exactly equal to
        // the threshold stays on the level with a full bar.
        _exp += addExp;
        while (_exp > _maxExp)
        {
            // At the last table level, exp is cleared to 0 and the bar is shown full.
            if (_level == _expList.Count)
            {
                addExp = 0;
                _exp = 0;
                px = 1;
                // The flag is read by _LevelUpHandle when the animation raises LevelUpEvent; a bar
                // already full gives false, so that event does not raise the label.
                _ifLevelUp = sliderForegroundSprite.fillAmount < 1;
                progressPlayer.AddAndPlay(px, ifShowAlert);
                return true;
            }
            if (_level > _expList.Count)
            {
                if (ifShowAlert) Hint.Show(OTManager.Get("Hero_hero_level_limit"));
                _isPressed = false;
                return false;
            }
            // At the player-level cap the exp is clamped to the threshold, so the extra exp is
            // dropped and the bar shows full.
            if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
            {
                if (ifShowAlert) Hint.Show(OTManager.Get("Hero_hero_level_limit"));
                _exp = _maxExp;
                px = Mathf.Max(1, _exp / _maxExp);
                _ifLevelUp = sliderForegroundSprite.fillAmount < 1;
                progressPlayer.AddAndPlay(px, ifShowAlert);
                _isPressed = false;
                return true;
            }
            px = 1;
            // Post-increment: the next threshold is read at the old level's index, i.e. the end of
            // the new level, before _level rises.
            _maxExp = _expList[_level++];
            _ifLevelUp = sliderForegroundSprite.fillAmount < 1;
            _ifLevelUp = sliderForegroundSprite.fillAmount < 1;
            progressPlayer.AddAndPlay(px, ifShowAlert);
        }
        _ShowProgress(_level, _exp, ifShowAlert);
        return true;
    }

    private void _ShowProgress(int _level, int power, bool ifShowAlert)
    {
        // Level 1 spans from 0 to the first entry; higher levels span between the previous and
        // current entries, so power must be cumulative here.
        float _max = _level == 1 ? _expList[_level - 1] : _expList[_level - 1] - _expList[_level - 2];
        float _curr = _level == 1 ? power : power - _expList[_level - 2];
        float px = _curr / _max;
        progressPlayer.AddAndPlay(px, ifShowAlert);
    }

    private void _LevelUpHandle()
    {
        // A false flag consumes this event silently and re-arms the flag for the next one.
        if (_ifLevelUp)
        {
            _oldLV++;
            // _ShowExp may clamp _oldLV to the table length, so it runs before the label is
            // written.
            _ShowExp();
            level.text = _oldLV.ToString();
            Audio.PlayClip("FinishTask");
            // Switching the effect off first lets it start again even if it was still active from
            // an earlier level-up.
            specialEffects.SetActive(false);
            specialEffects.SetActive(true);
            ShowControl.Show(OTManager.Get("goods_has_leveled_up"), new Vector3(pos.x + 102.68f, pos.y + 122.25f, 0), 1, useCheck: false, color: Color.green, isGrow: true, textSize: 1.3F);
        }
        else
        {
            _ifLevelUp = true;
        }
    }

    /// <summary>气泡滚动的标志 </summary>
    private bool _isRunning;
    private int _oldLV;
    private int _left;
    private int _right;

    private void _ShowExp()
    {
        // Once the shown level passes the table length, the full state is displayed and _oldLV is
        // clamped back.
        if (_oldLV > _expList.Count)
        {
            expFull.gameObject.SetActive(true);
            expFull.text = fullExpNotice;
            _powSlider.color = HeroManager.instance.fullExpColor;
            _oldLV = _expList.Count;
        }
        else
        {
            expFull.gameObject.SetActive(false);
            _powSlider.color = HeroManager.instance.notFullExpColor;
        }
    }

    public void UpdateExprience(int id)
    {
        // Returns without changes when no hero has this id; the rest fills the header from the
        // hero's data.
        data = HeroManager.instance.GetHeroByPetid(id);
        if (data != null)
        {
            string update = string.Empty;
            // Grades fall into bands starting at 7, 4 and 2, each with its own colour tag and a
            // "+n" offset inside the band. For example grade 9 gives the first tag plus "+2",
            // grade 4 the second tag alone, and grades below 2 give no suffix.
            if (data.dynamicData.grade >= 7)
            {
                update = "[db35ff]" + (data.dynamicData.grade - 7 == 0 ? string.Empty : "+" + (data.dynamicData.grade - 7).ToString());
            }
            else if (data.dynamicData.grade >= 4)
            {
                update = "[00fcff]" + (data.dynamicData.grade - 4 == 0 ? string.Empty : "+" + (data.dynamicData.grade - 4).ToString());
            }
            else if (data.dynamicData.grade >= 2)
            {
                update = "[00ff00]" + (data.dynamicData.grade - 2 == 0 ? string.Empty : "+" + (data.dynamicData.grade - 2).ToString());
            }
            else
            {
                update = string.Empty;
            }

            name.text = string.Format("{0}{1}", data.name, update);
            icon.spriteName = data.icon;
            level.text = data.dynamicData.level.ToString();

            // Hero types not listed keep whatever sprite the icon had before.
            switch (data.type)
            {
                case HeroType.Major:
                    heroKind.spriteName = "Agility";
                    break;
                case HeroType.Supreme:
                    heroKind.spriteName = "Intelligence";
                    break;
                case HeroType.Common:
                    heroKind.spriteName = "Strength";
                    break;
            }

            // The grade colour index is padded to two digits, e.g. 3 becomes "BG03".
            select.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(data.dynamicData.grade).ToString().PadLeft(2, '0');
            txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(data.dynamicData.grade); ;

            // Level-relative values: with table {100,250}, level 2 and exp 180, power is 80 and
            // maxPower is 150.
            power = data.dynamicData.level == 1 ? 0 : data.dynamicData.exp - data.experienceLevel[data.dynamicData.level - 2];
            _left = power;
            maxPower = data.experienceLevel[data.dynamicData.level - 1] - (data.dynamicData.level == 1 ? 0 : data.experienceLevel[data.dynamicData.level - 2]);

            //******         星级            *********

            stars.Reset(1, data.dynamicData.star, data.dynamicData.star);
            Vector3 p = stars.transform.localPosition;
            int width = stars.template.GetComponent<UISprite>().width;
            // Moves the star row left by half a sprite width for each extra star so it stays
            // centred, e.g. 3 stars of width 40 shift by 40.
            stars.transform.localPosition = new Vector3(p.x - (data.dynamicData.star - 1) * width / 2, p.y, p.z);
        }
    }

    private void OnClickgClose(GameObject go)
    {
        // One "use_goods" notification per slot that was used, carrying the hero template id, the
        // item id and the count.
        for (int i = 0; i < sum.Count; i++)
        {
            if (sum[i] > 0)
            {
                Facade.Instance.SendNotification("use_goods", new int[] { data.tplID, id[i], sum[i] });
            }
        }
        Facade.Instance.SendNotification("HIDE_HERO_UPEXPERIENCE_PANEL");
        Audio.PlayClickClose();
    }

    protected override void _Dispose()
    {
        list = null;
        // Removes the press and click handlers added in _Inited.
        goods.ForEach(e => Pool.GetComponent<UIEventListener>(e).onPress -= _OnPress);
        Pool.GetComponent<UIEventListener>(close.gameObject).onClick -= OnClickgClose;
    }
}
