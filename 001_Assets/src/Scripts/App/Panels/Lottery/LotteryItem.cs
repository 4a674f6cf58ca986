/*
 * Drives one lottery card in the lottery carousel. It reads its goods template and free-draw state
 * from LotteryGoodsManager by its LotteryType, and refreshes the price, countdown and red dot
 * about twice a second. A buy click becomes a BUY_LOTTERY_GOODS notification once the VIP,
 * currency and free-draw checks pass. LotteryPanel decides which card sits nearest the centre and
 * sets CanClick, which gates buying. MONEY_10 cards also carry a weekly hero, daily heroes with
 * press-to-show popups, and a details view that slides content up and back. Handlers added in
 * Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using Basic.Managers;
using PureMVC.Patterns;

public class LotteryItem : MonoBehaviour
{
    /// <summary>
    /// 大转盘 - 每日免费次数
    /// </summary>
    public const int MAXFREENUM = 5;

    #region | Needed Components |
    private Layout_LotteryItem _mLayout;
    /// <summary>
    /// Fetches Layout_LotteryItem on first use and caches it; every public getter below forwards to
    /// it, so that component must sit on the same GameObject.
    /// </summary>
    private Layout_LotteryItem _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_LotteryItem>(); } return _mLayout; }}
    public UISprite m_spGoodsIcon{ get {return _layout.m_spGoodsIcon; } }
    public UISprite m_spMoneyIcon{ get {return _layout.m_spMoneyIcon; } }
    public UISprite m_spRedDot{ get {return _layout.m_spRedDot; } }
    public UILabel m_labName{ get {return _layout.m_labName; } }
    public UILabel m_labMoneyNum{ get {return _layout.m_labMoneyNum; } }
    public UILabel m_labIntro{ get {return _layout.m_labIntro; } }
    public UIButton m_BuyBtn{ get {return _layout.m_BuyBtn; } }
    public UILabel m_labTime{ get {return _layout.m_labTime; } }
    private Transform _transformCache;
    #endregion

    #region | About Rotation |
    public int rotateSpeed { get{ return _layout.rotateSpeed; } }
    #endregion

    #region | Data |
    public LotteryType type{ get { return _layout.type; } }
    #endregion

    #region | Special |
    public Vector3 upperPosition { get{ return _layout.upperPosition; } }
    public GameObject content{ get{ return _layout.content; } }
    public float duration{ get{ return _layout.duration; } }
    public UIButton btnDetails{ get{ return _layout.btnDetails; } }
    public UIButton btnBack{ get{ return _layout.btnBack; } }
    public UILabel labelCostLower{ get{ return _layout.labelCostLower; } }
    public GameObject goUpper { get{ return _layout.goUpper; } }
    public GameObject goLower { get{ return _layout.goLower; } }

    /// <summary>
    /// Wrapped lazily through Pool.GetComponent on the layout's weekly hero object, then cached;
    /// only read for MONEY_10 cards.
    /// </summary>
    private LotteryHero _weeklyHero;
    public LotteryHero weeklyHero
    { 
        get{
            if(_weeklyHero == null)
                _weeklyHero = Pool.GetComponent<LotteryHero>(_layout.weeklyHero);
            return _weeklyHero;
        }
    }

    /// <summary>
    /// Built once by converting each layout daily hero object into its LotteryHero, keeping the
    /// layout order, which _UpdateItemData_Special relies on when it pairs heroes with ids by
    /// index.
    /// </summary>
    private System.Collections.Generic.List<LotteryHero> _dailyHeros;
    public System.Collections.Generic.List<LotteryHero> dailyHeros
    {
        get{
            if(_dailyHeros == null)
                _dailyHeros = _layout.dailyHeros.ConvertAll<LotteryHero>(it=>Pool.GetComponent<LotteryHero>(it));
            return _dailyHeros;
        }
    }


    /// <summary>
    /// The part, upper or lower, that _hidePortion deactivates when the slide tween ends.
    /// </summary>
    private GameObject _goHiding;
    /// <summary>
    /// Resting content position saved in _InitSpecial and restored by the back button.
    /// </summary>
    private Vector3 _originalContentPosition;

    #endregion

    /// <summary>
    /// Local position captured in Awake and exposed as OldPosition.
    /// </summary>
    private Vector3 m_vec3OldPosition;
    /// <summary>
    /// Seconds accumulated since the last UpdateTime call.
    /// </summary>
    private float m_fUpdateTime;

    /// <summary>
    /// False until LotteryPanel.UpdateScale marks this card as the one nearest the centre; while
    /// false, buy clicks are ignored.
    /// </summary>
    private bool _CanClick;

    /// <summary>
    /// Popup opened by a hero press; null when none is showing.
    /// </summary>
    private LotteryHeroShow _lotteryHeroShow;

    #region | 道具の情報 |
    // 玩法の情報
    private LotteryGoodsManager.LotteryGoodsOther _lotteryGoodsOther{ get{ return LotteryGoodsManager.Instance.GetLotteryGoodsOtherByType(this.type); } }
    /// <summary>
    /// Both lookups run again on every access, so values follow whatever LotteryGoodsManager holds
    /// at that moment; the template can be null before data arrives, which Update checks for.
    /// </summary>
    private LotteryGoodsTplItem _lotteryGoods{ get{ return LotteryGoodsManager.Instance.GetLotteryGoodsByType(this.type); } }

    #endregion

    /// <summary>
    /// Every handler added here has a matching removal in OnDestroy under the same type test, so
    /// any new hook must be mirrored there.
    /// </summary>
    private void Awake()
	{
        m_fUpdateTime = 0;
		_transformCache = transform;
		// 初始位置
		m_vec3OldPosition = _transformCache.localPosition;
		// 本体の UIEventListener を取得する | 子供に設定できない	
		Pool.GetComponent<UIEventListener>(m_BuyBtn.gameObject).onClick += _OnClickBuy;
        // 投げる
        Pool.GetComponent<UIEventListener>(gameObject).onDrag += _OnDrag;
        // 情報
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnLotteryItemClick;

        // Only MONEY_10 cards have hero slots, so press handlers are attached only for them.
        if(type == LotteryType.MONEY_10)
        {
            Pool.GetComponent<UIEventListener>(weeklyHero.gameObject).onPress += _OnPressShow;
            dailyHeros.ForEach(item=>Pool.GetComponent<UIEventListener>(item.gameObject).onPress += _OnPressShow);
        }

        _InitSpecial();
	}

    #region | Special |
    /// <summary>
    /// Records the content's resting position and starts with the upper part shown and the lower
    /// hidden, the state that the details and back buttons toggle between.
    /// </summary>
    private void _InitSpecial()
    {
        if(type == LotteryType.MONEY_10)
        {
            _originalContentPosition = content.transform.localPosition;
            Pool.GetComponent<UIEventListener>(btnDetails.gameObject).onClick += _OnClickDetailsBtn;
            Pool.GetComponent<UIEventListener>(btnBack.gameObject).onClick += _OnClickBackBtn;

            goUpper.SetActive(true);
            goLower.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Mirror of Awake: removes the same handlers, including the MONEY_10 ones, before
    /// _DestorySpecial removes the details and back hooks.
    /// </summary>
    private void OnDestroy()
	{
		// 本体の UIEventListener を取得する	
        Pool.GetComponent<UIEventListener>(m_BuyBtn.gameObject).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(gameObject).onDrag -= _OnDrag;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnLotteryItemClick;

        if(type == LotteryType.MONEY_10)
        {
            Pool.GetComponent<UIEventListener>(weeklyHero.gameObject).onPress -= _OnPressShow;
            dailyHeros.ForEach(item=>Pool.GetComponent<UIEventListener>(item.gameObject).onPress -= _OnPressShow);
        }

        _DestorySpecial();
    }

    #region | Special |
    private void _DestorySpecial()
    {
        if(type == LotteryType.MONEY_10)
        {
            Pool.GetComponent<UIEventListener>(btnDetails.gameObject).onClick -= _OnClickDetailsBtn;
            Pool.GetComponent<UIEventListener>(btnBack.gameObject).onClick -= _OnClickBackBtn;
        }
    }
    #endregion

    // 本体 点击 
    private void _OnLotteryItemClick(GameObject go)
    {
        // Sends this card's transform so the carousel can centre on it.
        Facade.Instance.SendNotification("CENTER_ON_CLICK_LOTTERY", transform);
    }

    #region | Special callbacks |
    /// <summary>
    /// Waits for the tween duration before hiding the outgoing part, so both parts stay visible
    /// during the slide.
    /// </summary>
    private System.Collections.IEnumerator _hidePortion()
    {
        yield return new WaitForSeconds(duration);
        _goHiding.SetActive(false);
    }

    /// <summary>
    /// Slides content to upperPosition, shows the lower part at once and hides the upper part after
    /// duration.
    /// </summary>
    private void _OnClickDetailsBtn(GameObject go)
    {
        TweenPosition.Begin(content, duration,upperPosition);
        _goHiding = goUpper;
        goLower.SetActive(true);
        StartCoroutine(_hidePortion());
    }

    /// <summary>
    /// Reverse of the details button: slides back to the saved position, reveals the upper part and
    /// hides the lower one after the tween.
    /// </summary>
    private void _OnClickBackBtn(GameObject go)
    {
        TweenPosition.Begin(content, duration,_originalContentPosition);
        _goHiding = goLower;
        goUpper.SetActive(true);
        StartCoroutine(_hidePortion());
    }
    #endregion

    /// <summary>
    /// Worked cases for a coin cost of 100: a player with 150 coins gets a buy sent. With 50 coins
    /// and a free count of 2, the buy is sent while the price label shows the free text. If the
    /// label still shows the price because the countdown is running, the not-enough alert appears
    /// instead.
    /// </summary>
    private void _OnClickBuy(GameObject go)
    {
        if(!_CanClick) return;

        // MONEY_10 requires VIP level 11 or higher; below that an alert offers a jump to the
        // diamond shop.
        if(type == LotteryType.MONEY_10 && PlayerManager.me.playerVipLevel < 11)
        {
            Pool.GetUI<Alert>("GUI_Alert", true)
                .SetAlertInfo(OTManager.Get("lottery_vip_limit",11.ToString()), ()=>Facade.Instance.SendNotification("SHOW_DIAMONDSHOP"), null);
            return;
        }

        switch (_lotteryGoods.costType)
        {
            case 1:// 金钱
                if(PlayerManager.me.playerCoin < _lotteryGoods.costNum)
                {
                    if(_lotteryGoodsOther.lottery_FreeCount <= 0)
                    {
                        Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);
                        return;
                    }
                    else
                    {
                        // The price label carries the free text only after UpdateTime finds the
                        // free cooldown over, so the label doubles as the free-draw-ready flag.
                        if(m_labMoneyNum.text == OTManager.Get("lottery_free"))
                            Facade.Instance.SendNotification("BUY_LOTTERY_GOODS", _lotteryGoods.id);
                        else
                            Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);

                        return;
                    }
                }
                break;
            case 5:// 钻石
                if(PlayerManager.me.playerDiamond < _lotteryGoods.costNum)
                {
                    if(_lotteryGoodsOther.lottery_FreeCount <= 0)
                    {
                        Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
                        return;
                    }
                    else
                    {
                        // Same rule as the coin branch, applied to diamonds.
                        if(m_labMoneyNum.text == OTManager.Get("lottery_free"))
                            Facade.Instance.SendNotification("BUY_LOTTERY_GOODS", _lotteryGoods.id);
                        else
                            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);

                        return;
                    }
                }
                break;
            default:
                break;
        }

        // Reached when the player can afford the cost, or when the cost type is neither 1 nor 5.
        Facade.Instance.SendNotification("BUY_LOTTERY_GOODS", _lotteryGoods.id);
    }

    /// <summary>
    /// Any drag on the card flags the carousel as dragging so LotteryPanel keeps rescaling;
    /// LotteryPanel clears the flag 0.5 s after centring ends.
    /// </summary>
    private void _OnDrag(GameObject go, Vector2 delta)
    {
        if(!LotteryGoodsManager.Instance.isDrag)
            LotteryGoodsManager.Instance.isDrag = true;
    }

    /// <summary>
    /// A press opens one popup offset 109 left and 119 up from the pressed hero, showing that
    /// hero's id; release recycles it to the pool. A further press while a popup is open does
    /// nothing.
    /// </summary>
    private void _OnPressShow(GameObject go,bool state)
    {
        if(state)
        {
            if(_lotteryHeroShow == null)
            {
                GameObject obj = Pool.GetUI("GUI_Lottery_Hero_Show");
                _lotteryHeroShow = Pool.GetComponent<LotteryHeroShow>(obj);
                _lotteryHeroShow.transform.localPosition = new Vector3(go.transform.localPosition.x-109,go.transform.localPosition.y+119,0);
                LotteryHero h = go.GetComponent<LotteryHero>();
                _lotteryHeroShow.lotteryHeroShowId = h.lottryHeroId;
            }
        }
        else
        {
            if(_lotteryHeroShow != null)
            {
                Pool.Recycle(_lotteryHeroShow.gameObject);
                _lotteryHeroShow = null;
            }
        }
    }

    #region | 道具数据 |
    /// <summary>
    /// Fills text and icons from the goods template. The red dot is hidden here and turned back on
    /// by UpdateTime when a free draw is ready. Cost type 1 gets the gold icon and 5 the diamond
    /// icon; any other type leaves the icon as it was.
    /// </summary>
    public void UpdateItemData()
    {
        m_spRedDot.gameObject.SetActive(false);
        m_labName.text = _lotteryGoods.name;
        m_labIntro.text = _lotteryGoods.desc;
        m_spGoodsIcon.spriteName = _lotteryGoods.icon;
        switch (_lotteryGoods.costType)
        {
            case 1:
                m_spMoneyIcon.spriteName = "goldicon";
                break;
            case 5:
                m_spMoneyIcon.spriteName = "Diamond_Single";
                break;
            default:
                break;
        }

        _UpdateItemData_Special();
    }

    private void _UpdateItemData_Special()
    {
        if(type == LotteryType.MONEY_10)
        {
            weeklyHero.lotteryHeroId = LotteryGoodsManager.Instance.weeklyHeroId;

            // Loops over the manager's daily hero ids, so dailyHeros must hold at least that many
            // entries.
            for (int i = 0; i < LotteryGoodsManager.Instance.dailyHeroIds.Length; i++)
            {
                dailyHeros[i].lotteryHeroId = LotteryGoodsManager.Instance.dailyHeroIds[i];
            }
        }
    }

    #endregion

    /// <summary>
    /// Throttles UpdateTime to the first frame after more than 0.5 s has built up, then restarts
    /// the counter; skipped entirely while the goods template is missing.
    /// </summary>
    private void Update()
    {
        if(_lotteryGoods == null)
        {
            return;
        }
        m_fUpdateTime += Time.deltaTime;
        if(m_fUpdateTime>0.5f)
        {
            UpdateTime();
            m_fUpdateTime = 0;
        }
	}

	/// <summary>
	/// Remaining cooldown is lottery_Timestamp minus the seconds elapsed since lottery_LocalTime.
	/// With free draws left and nothing remaining, the label shows the free text and the red dot
	/// turns on; coin goods also show the free count out of MAXFREENUM. With time still remaining,
	/// the price and a countdown show instead. With no free draws, the price shows and only goods
	/// id 1 gets the used-up text. For example, 3725 s remaining splits into 1 h, 2 min and 5 s.
	/// </summary>
	private void UpdateTime()
	{
        if(_lotteryGoodsOther.lottery_FreeCount>0)
        {
            int _localTime = (int)(TimeManager.instance.GetTimeInterval(_lotteryGoodsOther.lottery_LocalTime));
            //铜币
            if(_lotteryGoods.costType == 1)
            {
                int _time = _lotteryGoodsOther.lottery_Timestamp -_localTime;
                if(_time <=0)
                {
                    m_labTime.text = OTManager.Get("lottery_today_free_times", _lotteryGoodsOther.lottery_FreeCount.ToString(), LotteryItem.MAXFREENUM.ToString());
                    m_labMoneyNum.text = OTManager.Get("lottery_free");
                    if(!m_spRedDot.gameObject.activeSelf)
                        m_spRedDot.gameObject.SetActive(true);
                }
                else
                {
                    int _hour = _time / 3600;
                    int _minute = (_time % 3600) / 60;
                    int _second = _time % 60;
                    m_labMoneyNum.text = _lotteryGoods.costNum.ToString();
                    m_labTime.text = OTManager.Get("lottery_free_time", ChangeTimeToString(_hour,_minute,_second));
                }
            }
            else
            {
                int _time = _lotteryGoodsOther.lottery_Timestamp -_localTime;
                if(_time <=0)
                {
                    m_labTime.text = OTManager.Get("lottery_can_buy");
                    m_labMoneyNum.text = OTManager.Get("lottery_free");
                    if(!m_spRedDot.gameObject.activeSelf)
                        m_spRedDot.gameObject.SetActive(true);
                }
                else
                {
                    int _hour = _time / 3600;
                    int _minute = (_time % 3600) / 60;
                    int _second = _time % 60;
                    m_labMoneyNum.text = _lotteryGoods.costNum.ToString();
                    m_labTime.text = OTManager.Get("lottery_free_time", ChangeTimeToString(_hour,_minute,_second));
                }
            }
        }
        else
        {
            m_labMoneyNum.text = _lotteryGoods.costNum.ToString();
            if(_lotteryGoods.id == 1)
            {
                m_labTime.text = OTManager.Get("lottery_today_free_times_over");
            }
            else
            {
                m_labTime.text = string.Empty;
            }
        }

        // MONEY_10 cards repeat the current price or free text on the lower details part.
        if(type == LotteryType.MONEY_10)
        {
            labelCostLower.text = m_labMoneyNum.text;
        }
	}

	/// <summary>
	/// Pads each field to at least two digits, so 1, 2, 5 becomes 01:02:05; values of 100 or more
	/// keep all their digits.
	/// </summary>
	string ChangeTimeToString(int h,int m,int s)
	{
		string temp = string.Empty;
		temp = string.Format ("{0}:{1}:{2}", h.ToString().PadLeft(2,'0'),m.ToString().PadLeft(2,'0'),s.ToString().PadLeft(2,'0'));
		return temp;
	}

    #region Method Needed At ScrollView
    public Vector3 OldPosition
	{
		get{ return m_vec3OldPosition; }
		set{ m_vec3OldPosition = value; }
	}

	/// <summary>
	/// Set by LotteryPanel.UpdateScale. It also enables or disables the buy button, and on MONEY_10
	/// cards the details button, so only the centred card responds.
	/// </summary>
	public bool CanClick
	{
		get{ return _CanClick; }
		set
		{ 
			_CanClick = value;
			m_BuyBtn.isEnabled = value;
            if(type == LotteryType.MONEY_10)
                btnDetails.isEnabled = value;
		}
	}
    #endregion
}
