/*
 * Shows one enemy guild member in the guild-fight list: name, level, power, resources, buff, team
 * health and whether the member can be attacked. When the slot gets a different player while
 * visible, a copy of the item is made once and kept as a sibling, filled with the new data and
 * tweened in while this item slides up. After that this item takes the new data and returns to its
 * rest position, and the copy is hidden. Clicking the panel opens the member's info. Clicking the
 * attack button checks attack count and enemy status before asking GuildProxy to start the fight.
 */
using JsonFx.Json;
using Message;
using Game;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using Builder;
using MiniJSON;

public class GuildFightEnemyItem : MonoBehaviour
{
    /// <summary>
    /// Sibling copy of this item, created on the first swap animation and reused afterwards; it
    /// carries the incoming player's data during the swap.
    /// </summary>
    private GuildFightEnemyItem _dumy;
    private Layout_GuildFightEnemyItem _mLayout;
    private bool _isPlaying = false;
    private string _enemyGuildName = "";
    private long playerId;
    /// <summary>
    /// Latest data for this slot; set to null when the slot is shown as unavailable.
    /// </summary>
    private EnemyPlayerInfo _enemyPlayerInfo;
    #region move animation data
    /// <summary>
    /// Local y positions and durations in seconds for each leg of the swap tweens; each leg starts
    /// where the one before it ends.
    /// </summary>
    private float _posDumyUpBeforeTouchFrom = -204f;
    private float _posDumyUpBeforeTouchTo = -201.27f;
    private float _durDumyUpBeforeTouch = 0.08f;

    private float _posDumyUpFrom = -201.27f; //dumy up from

    private float _posDumyUpTo = 200f;
    private float _durDumyUp = 0.02f;

    private float _posDumyDownFrom = 200f;
    private float _posDumyDownTo = 60f;
    private float _durDumyDown = 0.08f;

    private float _posDumyBackFrom = 60f;
    private float _posDumyBackTo = 160f;
    private float _durDumyBack = 0.13f;

    private float _posDumyDown1From = 160f;
    private float _posDumyDown1To = 130f;
    private float _durDumyDown1 = 0.13f;

    private float _posDumyBack1From = 130f;
    /// <summary>
    /// Equal to _posSelfUpFrom, so the copy stops exactly where this item rests, and swapping
    /// visibility back to this item does not jump.
    /// </summary>
    private float _posDumyBack1To = 134.1f;    //dumy back to
    private float _durDumyBack1 = 0.3f;


    private float _posSelfUpFrom = 134.1f;       //self up from

    /// <summary>
    /// This item's only leg lifts it from 134.1 to 513, out of the way of the incoming copy.
    /// </summary>
    private float _posSelfUpTo = 513f;
    private float _durSelfUp = 0.08f;
    #endregion

    public GuildFightEnemyItem dumy
    {
        get { return _dumy; }
        private set { _dumy = value; }
    }

    /// <summary>
    /// Looks up the layout component on first access and caches it; all the widget properties below
    /// read through it.
    /// </summary>
    private Layout_GuildFightEnemyItem _layout
    {
        get
        {
            if (_mLayout == null) { _mLayout = GetComponent<Layout_GuildFightEnemyItem>(); }
            return _mLayout;
        }
    }

    public UISlider healthFlag
    { get { return _layout.healthFlag; } }

    public UILabel playerName
    { get { return _layout.playerName; } }

    public UILabel level
    { get { return _layout.level; } }

    public UILabel labelPower
    { get { return _layout.labelPower; } }

    public UISlider powerSlider
    { get { return _layout.powerSlider; } }

    public UnityEngine.GameObject goPanel
    { get { return _layout.goPanel; } }

    public UIButton offeniveBtn
    { get { return _layout.offeniveBtn; } }

    public UILabel labelHealth
    { get { return _layout.labelHealth; } }

    public UISlider resSlider
    { get { return _layout.resSlider; } }

    public UILabel labelRes
    { get { return _layout.labelRes; } }

    public UISprite bg
    { get { return _layout.bg; } }

    public UISprite spriteBuff
    { get { return _layout.spriteBuff; } }

    public UILabel labelBuff
    { get { return _layout.labelBuff; } }


    public UISprite spriteIcon
    { get { return _layout.spriteIcon; } }


    public List<UnityEngine.GameObject> buffEffects
    { get { return _layout.buffEffects; } }

    public UILabel labelRecovering
    { get { return _layout.labelRecovering; } }

    public UnityEngine.Animation bloodAnimation
    { get { return _layout.bloodAnimation; } }

    public UnityEngine.GameObject content
    { get { return _layout.content; } }

    public UnityEngine.GameObject bgWhenUnable
    { get { return _layout.bgWhenUnable; } }

    public UnityEngine.Animation fightAnimation
    { get { return _layout.fightAnimation; } }

    public UnityEngine.GameObject goRejoin
    { get { return _layout.goRejoin; } }


    public bool isPlaying
    {
        get { return _isPlaying; }
        private set { _isPlaying = value; }
    }

    /// <summary>
    /// Owning panel, used to turn its buff effects off and back on around a fight request; may be
    /// null.
    /// </summary>
    public GuildFightPanel parent { get; set; }

    /// <summary>
    /// Kept from the last EnemyItemInfo call and used as the key into GuildProxy.maxEnemyPower when
    /// scaling the power bar.
    /// </summary>
    public GuildManager.GuildFightPromotingType promotingType
    {
        get;
        private set;
    }

    void Start()
    {
        // Subscribes through UIEventListener; OnDestroy removes the same handlers.
        Pool.GetComponent<UIEventListener>(offeniveBtn).onClick += OnClickFight;
        Pool.GetComponent<UIEventListener>(goPanel).onClick += _OnClickSelf;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(offeniveBtn).onClick -= OnClickFight;
        Pool.GetComponent<UIEventListener>(goPanel).onClick -= _OnClickSelf;
        parent = null;
    }

    public void SetEnemyName(string enemyGuildName = "")
    {
        _enemyGuildName = enemyGuildName;
    }

    /// <summary>
    /// Plays the swap animation only if the slot already showed a player, the new player has a
    /// different id and the item is active in the hierarchy. Otherwise it redraws at once. While an
    /// animation is running, only the stored data changes, and _AfterAnimation then draws whatever
    /// data is latest.
    /// </summary>
    public void EnemyItemInfo(GuildManager.GuildFightPromotingType type, EnemyPlayerInfo info)
    {
        promotingType = type; //保存type 以便点击时可以找到相同类型的数据
        if (_enemyPlayerInfo != null && _enemyPlayerInfo.playerId != info.playerId && gameObject.activeInHierarchy)
        {
            _enemyPlayerInfo = info;
            if (isPlaying) { return; }
            fightAnimation.gameObject.SetActive(true);
            offeniveBtn.gameObject.SetActive(false);
            StartCoroutine("PlayAnimation");
        }
        else
        {
            _enemyPlayerInfo = info;
            // Hides the attack button first; the redraw shows it again only when the enemy status
            // is idle.
            offeniveBtn.gameObject.SetActive(false);
            EnemyItemInfo(this, _enemyPlayerInfo);
        }

    }

    /// <summary>
    /// Draws data onto item, which is either this item or the swap copy. Null data or a playerId of
    /// 0 shows the unavailable background and clears the stored data.
    /// </summary>
    public void EnemyItemInfo(GuildFightEnemyItem item, EnemyPlayerInfo data)
    {
        if (data == null || data.playerId == 0)
        {
            content.gameObject.SetActive(false);
            bgWhenUnable.gameObject.SetActive(true);
            _enemyPlayerInfo = null;
            return;
        }
        else
        {
            content.gameObject.SetActive(true);
            bgWhenUnable.gameObject.SetActive(false);
        }

        item.playerId = data.playerId;
        item.playerName.text = data.nickname;
        item.level.text = data.level.ToString();
        GuildProxy _proy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        item.labelPower.text = data.power.ToString();
        // The bar is full when the maximum power for this type is 0; otherwise it is power over
        // the maximum, e.g. 500 / 1000 = 0.5.
        item.powerSlider.value = (_proy.maxEnemyPower[promotingType] == 0) ? 1 : ((float)data.power) / _proy.maxEnemyPower[promotingType];
        item.resSlider.value = GuildManager.instance.CalculateResourceRate(data);
        // Resource label is point scaled by the rate and truncated, e.g. 1000 * 0.35 = 350.
        item.labelRes.text = ((int)(data.point * item.resSlider.value)).ToString();
        item._enemyPlayerInfo = data;
        item.spriteIcon.spriteName = data.icon.ToString();

        //图标状态部分
        item._UpdateBuff(data);

        KeyValuePair<int, int> _hpCountSurrent_hpCountBase = _CalculateHerosHealth(data);
        // Health is current hp over hp limit summed over the team, e.g. 300 / 1200 = 0.25. A zero
        // total, as when no team is available, gives a full bar.
        item.healthFlag.value = (_hpCountSurrent_hpCountBase.Value == 0) ? 1 : (float)_hpCountSurrent_hpCountBase.Key / (float)_hpCountSurrent_hpCountBase.Value; 

        //显示HealthSlider的值
        if (healthFlag.value <= 0.1){
            bloodAnimation.gameObject.SetActive(true);
        }else{
            bloodAnimation.gameObject.SetActive(false);
        }

        // A negative hp sum shows an empty label.
        item.labelHealth.text = (_hpCountSurrent_hpCountBase.Key >= 0) ? _hpCountSurrent_hpCountBase.Key.ToString() : string.Empty;

        // Status values not listed here leave the label and the attack button as they were.
        switch ((GuildManager.GuildFightEnemyStatus)data.canFight)
        {
            case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_FIGHT:
                item.labelRecovering.text = OTManager.Get("button_label_in_battle");
                item.labelRecovering.gameObject.SetActive(true);
                item.offeniveBtn.gameObject.SetActive(false);
                break;
            case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_RECOVER:
                item.labelRecovering.text = OTManager.Get("button_label_recover");
                item.labelRecovering.gameObject.SetActive(true);
                item.offeniveBtn.gameObject.SetActive(false);
                break;
            case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_IDLE:
                item.labelRecovering.gameObject.SetActive(false);
                item.offeniveBtn.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits 0.38 s while the fight animation plays. It then creates the copy once, one background
    /// height below this item, fills the copy with the incoming data, and starts the copy, self and
    /// cleanup coroutines together.
    /// </summary>
    public IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(0.38f);
        fightAnimation.gameObject.SetActive(false);
        goRejoin.gameObject.SetActive(false);
        isPlaying = true;
        if (null == dumy)
        {
            GameObject goClone = NGUITools.AddChild(this.gameObject.transform.parent.gameObject, this.gameObject);
            goClone.name = goClone.name + "clone";
            // The copy is parented to this item's parent, so it lines up with this item in the
            // same list.
            goClone.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - bg.height,
                                                              transform.localPosition.z);
            dumy = goClone.gameObject.GetComponent<GuildFightEnemyItem>();
        }
        EnemyItemInfo(dumy, _enemyPlayerInfo);
        StartCoroutine("PlayDumyAnimation");
        StartCoroutine("PlaySelfAnimation");
        StartCoroutine("_AfterAnimation");
    }

    /// <summary>
    /// If the item is disabled in the middle of a swap, this puts it straight into the end state
    /// that _AfterAnimation would have reached. That state has the new data, the rest position and
    /// the copy hidden, so the item is not left offset or stuck with isPlaying set.
    /// </summary>
    protected void OnDisable()
    {
        fightAnimation.gameObject.SetActive(false);
        goRejoin.gameObject.SetActive(false);
        if (isPlaying)
        {
            isPlaying = false;
            EnemyItemInfo(this, _enemyPlayerInfo);
            transform.localPosition = new Vector3(transform.localPosition.x, _posSelfUpFrom);
            if (null != dumy)
            {
                dumy.gameObject.SetActive(false);
                dumy.transform.localPosition = new Vector3(transform.localPosition.x, _posDumyUpBeforeTouchFrom);
            }


        }
    }

    /// <summary>
    /// Moves the copy through six legs that end at 134.1, the rest position. Each wait equals the
    /// leg duration, so the next tween starts from where the last one stopped.
    /// </summary>
    public IEnumerator PlayDumyAnimation()
    {
        //出场动画dumy部分
        dumy.transform.localPosition = new Vector3(transform.localPosition.x, _posDumyUpFrom);
        dumy.gameObject.SetActive(true);
        TweenPosition.Begin(dumy.gameObject, _durDumyUpBeforeTouch, new Vector3(transform.localPosition.x, _posDumyUpBeforeTouchTo));
        yield return new WaitForSeconds(_durDumyUpBeforeTouch);
        TweenPosition.Begin(dumy.gameObject, _durDumyUp, new Vector3(transform.localPosition.x, _posDumyUpTo));
        yield return new WaitForSeconds(_durDumyUp);
        TweenPosition.Begin(dumy.gameObject, _durDumyDown, new Vector3(transform.localPosition.x, _posDumyDownTo));
        yield return new WaitForSeconds(_durDumyDown);
        TweenPosition.Begin(dumy.gameObject, _durDumyBack, new Vector3(transform.localPosition.x, _posDumyBackTo));
        yield return new WaitForSeconds(_durDumyBack);
        TweenPosition.Begin(dumy.gameObject, _durDumyDown1, new Vector3(transform.localPosition.x, _posDumyDown1To));
        yield return new WaitForSeconds(dumy._durDumyDown1);
        TweenPosition.Begin(dumy.gameObject, _durDumyBack1, new Vector3(transform.localPosition.x, _posDumyBack1To));
    }

    public IEnumerator PlaySelfAnimation()
    {
        //播放出场动画self部分
        yield return new WaitForSeconds(_durDumyUpBeforeTouch);
        TweenPosition.Begin(gameObject, _durSelfUp, new Vector3(transform.localPosition.x, _posSelfUpTo));
    }

    private IEnumerator _AfterAnimation()
    {
        // Sums to 0.74 s: 0.02 + 0.08 + 0.08 + 0.13 + 0.3 + 0.13. This matches the moment the
        // copy's last 0.3 s leg ends, 0.44 s after it starts.
        float totalSeconds = _durDumyUp + _durDumyUpBeforeTouch + _durDumyDown + _durDumyBack + _durDumyBack1 + _durDumyDown1;
        yield return new WaitForSeconds(totalSeconds);
        // Redraws this item with the new data before moving it back to rest and hiding the copy,
        // so the handover shows no change.
        EnemyItemInfo(this, _enemyPlayerInfo);
        transform.localPosition = new Vector3(transform.localPosition.x, _posSelfUpFrom);
        dumy.gameObject.SetActive(false);
        dumy.transform.localPosition = new Vector3(transform.localPosition.x, _posDumyUpBeforeTouchFrom);
        //播放rejoin动画
        if (this._enemyPlayerInfo != null && this._enemyPlayerInfo.addReason == 3) {
            this.offeniveBtn.gameObject.SetActive(false);
            this.goRejoin.SetActive(true);
            yield return new WaitForSeconds(0.38f);
            this.goRejoin.SetActive(false);
            this.offeniveBtn.gameObject.SetActive(true);
        }
        // Cleared last, so any data that arrives during the rejoin pause is only stored and gets
        // drawn by the next call.
        isPlaying = false;
    }


    /// <summary>
    /// Returns the summed hp and summed hp limit of the first available team, e.g. heroes at
    /// 200/500 and 100/700 give (300, 1200). It returns (0, 0) when no team is available.
    /// </summary>
    private KeyValuePair<int, int> _CalculateHerosHealth(EnemyPlayerInfo data)
    {
        int first = 0;
        int second = 0;
        PlayerTeams _team = GuildManager.instance.GetFirstAvailableTeam(data.teams);
        if (_team == null) { return new KeyValuePair<int, int>(0, 0); }
        foreach(PlayerHero current in _team.heros){
            second = second + current.hp_limit;
            first = first + current.hp;
        }
        return new KeyValuePair<int, int>(first, second);
    }

    private void _UpdateBuff(EnemyPlayerInfo data)
    {
        // A buff of zero or less hides both the icon and the label; otherwise the label reads like
        // "20%".
        if(data.buff <= 0){
            spriteBuff.gameObject.SetActive(false);
            labelBuff.gameObject.SetActive(false);
        }else{
            spriteBuff.gameObject.SetActive(true);
            labelBuff.gameObject.SetActive(true);
            labelBuff.text = data.buff + "%";
        }
    }

    private void _UpdateBuffEffects(EnemyPlayerInfo data)
    {
        // Integer division sorts buff into tiers, e.g. buff 50 gives 3 and so index 2. Quotient 1
        // gives index 1, 2–3 give 2 and 4–6 give 3; anything else, 0 included, gives 4.
        int _level = data.buff / 15;
        int _index;
        if (_level == 1) {
            _index = 1;
        } else if (_level > 1 && _level <= 3) {
            _index = 2;
        } else if (_level > 3 && _level <= 6) {
            _index = 3;
        } else {
            _index = 4;
        }
        _ActiveBuffEffects(_index);
    }

    /// <summary>
    /// Turns on only the effect at index and turns off all others; an index past the end turns them
    /// all off.
    /// </summary>
    private void _ActiveBuffEffects(int index)
    {
        for (int i = 0; i < buffEffects.Count; i++)
        {
            if (i == index)
            {
                buffEffects[i].SetActive(true);
            }
            else
            {
                buffEffects[i].SetActive(false);
            }
        }
    }

    private void _OnClickSelf(GameObject go)
    {
        // Clicking an empty or unavailable slot does nothing.
        if (_enemyPlayerInfo == null || _enemyPlayerInfo.playerId == 0) { return; }
        Audio.PlayClickOk();
        GameObject _panel = Pool.GetUI("GUI_GuildEnemyMemberInfo");
        _panel.GetComponent<GuildEnemyMemberInfoPanel>().UpdateContent(this._enemyPlayerInfo, this._enemyGuildName);
    }

    public void OnClickFight(GameObject go)
    {
        Audio.PlayClickOk();
        Log.Debug("atkTimes: " + GuildManager.instance.oneselfData.atkTimes);
        // Checks run in order: attack count left first, then enemy status 1, then status 0. Each
        // one shows its own hint and stops.
        if (GuildManager.instance.oneselfData.atkTimes <= 0)
        {
            Log.Debug("atkTimes: " + GuildManager.instance.oneselfData.atkTimes);
            Hint.Show(OTManager.Get("guild_fight_times_out"));
            return;
        }
        if (_enemyPlayerInfo.canFight == 1)
        {
            Hint.Show(OTManager.Get("guild_fight_opp_in_protecting"));
            return;
        }
        if (_enemyPlayerInfo.canFight == 0)
        {
            Hint.Show(OTManager.Get("guild_fight_opp_in_fight"));
            return;
        }
        if (parent != null)
        {
            // Buff effects are switched off while the fight request is pending; _OnForamtionCancel
            // switches them back on.
            parent.DeActivateBuffEffects();
        }
        GuildProxy _proy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Static names kept on GuildProxy for the fight that follows; _OnForamtionCancel clears
        // fightingEnemyName again.
        GuildProxy.fightingEnemyName = _enemyPlayerInfo.nickname;
        GuildProxy.enemyGuildName = _enemyPlayerInfo.guildName;
        // playerId was copied from the data during the last draw of this item.
        _proy.GuildFightOffenive(playerId, _enemyPlayerInfo.icon, _enemyPlayerInfo);
    }

    /// <summary>
    /// Undoes what OnClickFight did to the parent and to GuildProxy when the formation is closed
    /// without fighting.
    /// </summary>
    private void _OnForamtionCancel()
    {
        if (parent != null)
        {
            parent.ActivateBuffEffects();
        }
        GuildProxy.fightingEnemyName = null;
        Log.Debug("do something when close formation");
    }
}
